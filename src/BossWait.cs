/*
 * Idle state between boss actions. Init clears the agent path, ends the running animation and
 * turns the boss toward the player. Update counts time, and once moveTime has passed it switches
 * to attack if enough moves have finished, or to move otherwise. The time field lives in the
 * reused state object and is reset only when a switch happens.
 */
using UnityEngine;


public class BossWait : BossState
{
    //時間経過
    private float time;
    public void Init(Boss boss)
    {
        //navMeshエージェントの経路をリセットする
        boss.NavMeshAgent.ResetPath();
        //アニメーションを終了する
        boss.BossAnimator.SetBool("isRunning", false);
        boss.transform.LookAt(boss.PlayerController.transform.position);
    }

    public void Update(Boss boss)
    {
        //時間を加算する
        time += Time.deltaTime;

        //プレイヤーが死んでたらこの処理しない
        if (boss.PlayerController.GameOverFlag)
        {
            // The timer has already been incremented, so when GameOverFlag clears, a transition
            // can follow on the very next frame.
            return;
        }
        //１０秒たったら
        if (time > boss.moveTime)
        {
            //スキルのカウントが４そうなら
            if (boss.MoveCount >= boss.skillCount)
            {
                //時間リセットして
                time = 0.0f;
                //チャージ開始
                boss.BossAnimator.SetBool("charge", true);
                //攻撃ステートへ
                boss.changeState(boss.StateAttack);
                //エフェクト再生開始
                boss.SinkEffect.Play();
            }
            else
            {
                //時間リセットして
                time = 0.0f;
                //移動開始
                boss.BossAnimator.SetBool("isRunning", true);
                //２秒止まってたけど動き開始
                boss.NavMeshAgent.isStopped = false;
                //移動ステートへ
                boss.changeState(boss.StateMove);
            }
        }
    }
}
