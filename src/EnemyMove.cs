/*
 * Chase state: the agent is re-aimed at the target every frame; after MoveTime seconds it stops
 * and goes to wait if KeepTime is positive, otherwise the timer restarts.
 */
using UnityEngine;

public class EnemyMove : EnemyState
{
    private float time;
    public void Init(Enemy enemy)
    {
    }

    public void Update(Enemy enemy)
    {
        enemy.NavMeshAgent.SetDestination(enemy.Target.transform.position);
        time += Time.deltaTime;

        if (time > enemy.MoveTime)
        {
            if (enemy.KeepTime > 0)
            {
                time = 0f;
                enemy.NavMeshAgent.isStopped = true;
                enemy.NavMeshAgent.velocity = Vector3.zero;
                enemy.Animator.SetBool("isRunning", false);
                enemy.changeState(enemy.stateWait);
            }
            else
            {
                time = 0f;
            }
        }

        // Checked after the timer, so coming into range switches to attack even on a frame where
        // wait was just chosen.
        if (enemy.RangeFlag)
        {
            enemy.NavMeshAgent.velocity = Vector3.zero;
            enemy.Animator.SetBool("isRunning", false);
            enemy.changeState(enemy.stateAttack);
        }
    }
}
