using UnityEngine;

public class BossMove : BossState
{
    //最低10秒ごとに足踏みしとけ
    private float time;

    //行く先
    private Transform target;

    //距離（一番離れてるとこに行く）
    private float distance;
    //前回行った場所
    private int beforePointNum = -1;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="boss"></param>
    public void Init(Boss boss)
    {
        // If no point is farther, saveNum and target keep their old values. Skipping the last
        // point avoids going to the same place twice in a row. MovePoint must be set and hold at
        // least one usable point, or target is null.
        int saveNum = beforePointNum;
        //プレイヤーから一番遠い場所に移動する
        //移動地点を２か所おなじとこから行かないように前回行ったとこを記憶しとく
        for (int i = 0; i < boss.MovePoint.Count; i++)
        {
            if(i == beforePointNum)
            {
                continue;
            }
            float dis = Vector3.Distance(boss.PlayerController.transform.position,boss.MovePoint[i].position);
            if(dis > distance)
            {
                distance = dis;
                target = boss.MovePoint[i];
                saveNum = i;
            }
        }
        // Reset so the next Init compares distances from scratch.
        distance = 0;
        beforePointNum = saveNum;

        //navMeshをターゲットに
        boss.NavMeshAgent.SetDestination(target.position);
    }

    public void Update(Boss boss)
    {
        //移動しとけ
        boss.NavMeshAgent.SetDestination(target.position);
        time += Time.deltaTime;
        //大体指定地点に着いたら
        // A path still being computed has no remaining distance yet, so it does not count as arrived.
        if (!boss.NavMeshAgent.pathPending && boss.NavMeshAgent.remainingDistance < 0.2)
        {
            //止まっとけ
            time = 0.0f;
            boss.NavMeshAgent.isStopped = true;
            boss.NavMeshAgent.velocity = Vector3.zero;
            //アニメ終了
            boss.BossAnimator.SetBool("isRunning", false);
            //スキル用のカウント追加
            boss.MoveCountplus();
            //ボスwaitステートに以降
            boss.changeState(boss.StateWait);
        }
    }
}
