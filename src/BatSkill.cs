/*
 * Runs the boss's bat attack: a charged cone attack that plays a particle burst and hurts the
 * player once the burst reaches them. Init reads damage, duration and cone width from the boss
 * data and parents the particle prefab to the boss. While the attack state is active, Attack is
 * called every frame. It turns the boss toward the player until the charge time passes, then
 * starts the effect and checks the player's distance and angle. The WaitAttack coroutine resets
 * the timer and move count after attackTime seconds and returns the boss to the wait state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class BatSkill : BaseSkill
{
    //コウモリのパーティクル
    GameObject batprefab;
    ParticleSystem batEffect;
    //攻撃してからダメージを負わせるまでの時間
    private float attackTime;
    private int attackDamage;
    //攻撃範囲
    private float attackDegree;
    private float maxDistance;

    //攻撃してからの時間
    private float time;

    //初期化
    public void DataInit(Boss boss)
    {
        time = 0.0f;
    }
    //起動時に使う
    public void Init(Boss boss, List<string[]> bossData)
    {
        // The row whose second column is "Bat" is a marker: the row after it holds damage, time
        // and cone angle in columns 0 to 2. If there are several markers, the last one wins. A
        // marker on the final row would make bossData[i + 1] out of range.
        for (int i = 0; i < bossData.Count; i++)
        {
            if (bossData[i][1] == "Bat")
            {
                this.attackDamage = int.Parse(bossData[i + 1][0]);
                // InvariantCulture makes a value such as "1.5" parse the same on every system
                // locale.
                this.attackTime = float.Parse(bossData[i + 1][1], CultureInfo.InvariantCulture);
                this.attackDegree = float.Parse(bossData[i + 1][2], CultureInfo.InvariantCulture);
            }
        }
        this.batprefab = Resources.Load("Particle/Prefab/SkillBatEffect") as GameObject;
        Vector3 pos = new Vector3(0.0f, 0.6f, 0.0f);
        GameObject batPrefab = Object.Instantiate(this.batprefab, Vector3.zero, Quaternion.identity);
        batPrefab.transform.parent = boss.transform;
        // Local offset keeps the effect 0.6 units above the boss origin, and it follows the boss
        // because it is parented to it.
        batPrefab.transform.localPosition = pos;
        batPrefab.transform.localRotation = Quaternion.identity;

        ParticleSystem[] parArray = batPrefab.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem par in parArray)
        {
            ParticleSystem.ShapeModule shape = par.shape;
            ParticleSystem.MainModule main = par.main;

            // Each particle system gets double speed and a lifetime equal to attackTime, so the
            // particles live exactly as long as the attack.
            main.startSpeedMultiplier *= 2.0f;
            main.startLifetime = attackTime;

            shape.angle = attackDegree;
            this.maxDistance = main.startSpeedMultiplier * attackTime;
        }

        // The first ParticleSystem found is the one that is played, stopped and read for speed in
        // Attack.
        this.batEffect = batPrefab.GetComponentInChildren<ParticleSystem>();
    }
    //選ばれた後定期的に呼ばれる
    public void Attack(Boss boss)
    {
        time += Time.deltaTime;
        if(time > boss.chargeTime)
        {
            boss.BossAnimator.SetBool("charge", false);
            boss.SinkEffect.Stop();
            boss.StartCoroutine(WaitAttack(boss));
            float dis = Vector3.Distance(boss.transform.position, boss.PlayerController.transform.position);
            float disTime = time - boss.chargeTime;
            // Reach grows with the time since the charge ended. For example, a speed multiplier of
            // 10 and 0.3 s after the charge gives 3 units, so a player 2.5 units away is in reach.
            float distance = this.batEffect.main.startSpeedMultiplier * disTime;
            if(distance > dis)
            {
                Vector3 vec = boss.PlayerController.transform.position - boss.transform.position;
                float degree = Vector3.Angle(vec, boss.transform.forward);
                degree = Mathf.Abs(degree);
                // attackDegree is the full cone width, so 60 allows a hit only within 30 degrees
                // of the boss's forward direction.
                float forDegree = this.attackDegree / 2.0f;
                // No damage is dealt while the player's MutekiFlag is set.
                if (degree < forDegree && !boss.PlayerController.MutekiFlag)
                {
                    bool lastFlag = false;
                    // setHP reports through lastFlag whether this hit was the final one. The boss
                    // stores it so GameOverMethod can move the camera.
                    boss.PlayerController.setHP(attackDamage, ref lastFlag);
                    boss.setLastAttackFlag(lastFlag);
                }
            }

        }
        else
        {
            // During the charge, the boss keeps facing the player, which fixes the cone's
            // direction when the charge ends.
            boss.transform.LookAt(boss.PlayerController.transform);
        }
    }

    //他のスキルに移る際にバットがいると良くないので消す
    public void SkillClear()
    {
        // Boss.changeState calls this on every state change, so the bats never carry over into
        // another state.
        this.batEffect.Stop();
        this.batEffect.Clear();
    }

    IEnumerator WaitAttack(Boss boss)
    {
        batEffect.Play(true);
        yield return new WaitForSeconds(attackTime);
        // The timer is reset so that the next time this skill is chosen, the charge starts again
        // from zero.
        time = 0.0f;
        boss.MoveCountClear();
        batEffect.Stop(true);
        batEffect.Clear(true);
        boss.changeState(boss.StateWait);
    }
}
