using UnityEngine;

/// <summary>
/// Spawns enemies, coffins and boss enemies under this spawner; obj caches the spawn effect prefab
/// after the first load.
/// </summary>
public class EnemyGenerate : MonoBehaviour
{
    // 敵生成用変数を用意
    private GameObject enemy;
    private Enemy enemyScript;
    GameObject obj;

    // 通常敵
    public void Create(EnemyStruct dic, Appear parent, bool check, bool effectCheck)
    {
        // The effect prefab is loaded once on first use and reused on later calls.
        if (obj == null)
        {
            obj = Resources.Load("Effect/SpawnerEffect") as GameObject;
        }

        // 敵を出現させる
        enemy = Instantiate(dic.enemyprefab, transform);
        enemyScript = enemy.GetComponent<Enemy>();
        // setAppear runs before SetStatus, so the owning Appear is linked before the stats are
        // applied.
        enemyScript.setAppear(parent,check);

        enemyScript.SetStatus(dic);

        // When effectCheck is false the enemy appears with no particle effect.
        if (effectCheck)
        {
            GameObject effect = Instantiate(obj
                                            , enemyScript.transform.position
                                            , Quaternion.identity);
            ParticleSystem particle = effect.GetComponent<ParticleSystem>();
            particle.Play();
            // The effect object is destroyed after 2 seconds whether or not the particles have
            // finished.
            Destroy(effect,2f);
        }
    }

    // ボス敵・必ず出現する
    public void BossEnemyCreate(EnemyStruct dic,Appear parent, Transform hitsugi)
    {
        // 敵を出現させる
        enemy = Instantiate(dic.enemyprefab
                            ,hitsugi.transform.position
                            , Quaternion.identity);

        enemyScript = enemy.GetComponent<Enemy>();
        // Boss spawns always pass false as the second setAppear argument.
        enemyScript.setAppear(parent,false);
        enemyScript.SetStatus(dic);
    }

    // 棺桶の生成
    public void Coffin(EnemyStruct dic, Appear parent)
    {
        // 敵を出現させる
        GameObject coffin = Instantiate(parent.CoffinPrefab, transform);
        LeaveCoffin leaveCoffin = coffin.GetComponent<LeaveCoffin>();
        leaveCoffin.setGenerate(this);
        leaveCoffin.SetEnemy(dic,parent);
    }
    // 棺桶の生成
    public void BossCoffin(EnemyStruct dic, Appear parent,GameObject root)
    {
        if (obj == null)
        {
            obj = Resources.Load("Effect/SpawnerEffect") as GameObject;
        }

        // 敵を出現させる
        enemy = Instantiate(dic.enemyprefab,transform.position, Quaternion.identity);
        // Parenting is done after Instantiate so the world spawn position is kept under root.
        enemy.transform.parent = root.transform;
        enemyScript = enemy.GetComponent<Enemy>();
        enemyScript.setAppear(parent,false);
        enemyScript.SetStatus(dic);
        GameObject effect = Instantiate(obj
                                        , enemyScript.transform.position
                                        , Quaternion.identity);
        ParticleSystem particle = effect.GetComponent<ParticleSystem>();
        particle.Play();
        Destroy(effect, 2f);
    }
}
