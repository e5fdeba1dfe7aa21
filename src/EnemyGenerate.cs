/*
 * Creates enemies from EnemyStruct data by instantiating the prefab, binding it to its Appear with
 * setAppear and applying SetStatus; normal spawns become children of this spawner, the boss spawn
 * sits at the hitsugi position, and Coffin hands the data to a LeaveCoffin instead of spawning
 * directly.
 */
using UnityEngine;

/// <summary>
/// Spawns enemies, coffins and boss enemies under this spawner; spawnEffect caches the spawn effect
/// prefab after the first load.
/// </summary>
public class EnemyGenerate : MonoBehaviour
{
    // 敵生成用変数を用意
    private GameObject enemy;
    /// <summary>
    /// enemy and enemyScript are overwritten on each spawn and refer only to the latest one.
    /// </summary>
    private Enemy enemyScript;
    GameObject spawnEffect;

    // 通常敵
    public void Create(EnemyStruct enemyStruct, Appear parent, bool check, bool effectCheck)
    {
        if (spawnEffect == null)
        {
            // Loaded on the first call only; Coffin and BossEnemyCreate neither load nor use it.
            spawnEffect = Resources.Load("Effect/SpawnerEffect") as GameObject;
        }

        // 敵を出現させる
        enemy = Instantiate(enemyStruct.enemyprefab, transform);
        enemyScript = enemy.GetComponent<Enemy>();
        enemyScript.setAppear(parent,check);

        enemyScript.SetStatus(enemyStruct);

        // The effect is a separate, unparented object at the spawn point, destroyed after 2
        // seconds.
        if (effectCheck)
        {
            GameObject effect = Instantiate(spawnEffect
                                            , enemyScript.transform.position
                                            , Quaternion.identity);
            ParticleSystem particle = effect.GetComponent<ParticleSystem>();
            particle.Play();
            Destroy(effect,2f);
        }
    }

    // ボス敵・必ず出現する
    public void BossEnemyCreate(EnemyStruct enemyStruct,Appear parent, Transform hitsugi)
    {
        // 敵を出現させる
        enemy = Instantiate(enemyStruct.enemyprefab
                            ,hitsugi.transform.position
                            , Quaternion.identity);

        enemyScript = enemy.GetComponent<Enemy>();
        enemyScript.setAppear(parent,false);
        enemyScript.SetStatus(enemyStruct);
    }

    // 棺桶の生成
    public void Coffin(EnemyStruct enemyStruct, Appear parent)
    {
        // 敵を出現させる
        GameObject coffin = Instantiate(parent.CoffinPrefab, transform);
        LeaveCoffin leaveCoffin = coffin.GetComponent<LeaveCoffin>();
        // The coffin receives this spawner and the enemy data; no enemy is created here.
        leaveCoffin.setGenerate(this);
        leaveCoffin.SetEnemy(enemyStruct,parent);
    }
    // 棺桶の生成
    public void BossCoffin(EnemyStruct enemyStruct, Appear parent,GameObject root)
    {
        if (spawnEffect == null)
        {
            spawnEffect = Resources.Load("Effect/SpawnerEffect") as GameObject;
        }

        // 敵を出現させる
        enemy = Instantiate(enemyStruct.enemyprefab,transform.position, Quaternion.identity);
        // Spawned at this spawner's position but reparented under root rather than this transform.
        enemy.transform.parent = root.transform;
        enemyScript = enemy.GetComponent<Enemy>();
        enemyScript.setAppear(parent,false);
        enemyScript.SetStatus(enemyStruct);
        // Unlike Create, the spawn effect always plays here.
        GameObject effect = Instantiate(spawnEffect
                                        , enemyScript.transform.position
                                        , Quaternion.identity);
        ParticleSystem particle = effect.GetComponent<ParticleSystem>();
        particle.Play();
        Destroy(effect, 2f);
    }
}
