/*
 * Runs the boss's warp attack. DataInit prepares a fresh coroutine and a horizontal direction from
 * the player toward the world origin. Attack keeps the boss facing the player, and after the
 * charge time it warps the boss 3 units from the player along that direction. It then starts the
 * attack animation and a damage check 1.2 seconds later. WaitAttack holds AttackFlag during the
 * animation so the warp is not repeated, then returns to the wait state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarpSkill : BaseSkill
{
    private float time;

    private bool AttackFlag;
    //ワープのアニメーション終了待ち
    IEnumerator coroutine;

    private Vector3 originDirection = Vector3.zero;

    public int AttackDamage { get; set; }

    public void DataInit(Boss boss)
    {
        // A new enumerator is created on each use because an IEnumerator that has finished cannot
        // be run again.
        coroutine = WaitAttack(boss);
        time = 0.0f;

        // For example, a player at (4, 0, 3) gives (-4, 0, -3). Normalized and multiplied by 3,
        // that is (-2.4, 0, -1.8), so the warp lands at (1.6, 0, 1.2).
        originDirection = Vector3.zero - boss.PlayerController.transform.position;
        // Zeroing y keeps the warp offset horizontal.
        originDirection.y = 0f;
    }

    public void Attack(Boss boss)
    {
        //時間計測
        boss.transform.LookAt(boss.PlayerController.transform.position);
        time += Time.deltaTime;
        //ワープ攻撃開始
        if (time > boss.chargeTime && !AttackFlag)
        {
            Vector3 warpVector = boss.PlayerController.transform.position + originDirection.normalized * 3.0f;
            boss.NavMeshAgent.Warp(warpVector);
            // StartCoroutine runs WaitAttack up to its first yield immediately, so AttackFlag is
            // already true on the next frame and blocks a second warp.
            boss.StartCoroutine(coroutine);
            boss.StartCoroutine(DamageCoroutine(boss));
        }
    }

    /// <summary>
    /// ダメージ判定
    /// </summary>
    /// <param name="boss"></param>
    /// <returns></returns>
    IEnumerator DamageCoroutine(Boss boss)
    {
        yield return new WaitForSeconds(1.2f);
        // Damage applies only if the player is inside the boss's trigger when the 1.2 second wait
        // ends.
        if (boss.Col.AttackFlag)
        {
            bool lastFlag = false;
            boss.PlayerController.setHP(AttackDamage, ref lastFlag);
            boss.setLastAttackFlag(lastFlag);
        }
    }

    IEnumerator WaitAttack(Boss boss)
    {
        boss.BossAnimator.SetBool("charge", false);
        AttackFlag = true;
        boss.BossAnimator.Play("Attack");
        yield return null;

        yield return new WaitForAnimation(boss.BossAnimator);
        AttackFlag = false;
        // The timer is cleared here, after the animation, so the charge check in Attack starts
        // from zero next time.
        time = 0.0f;
        boss.SinkEffect.Stop();
        boss.MoveCountClear();
        boss.changeState(boss.StateWait);
    }
}
