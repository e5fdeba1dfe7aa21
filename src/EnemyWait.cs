/*
 * Waiting state that chooses the next move each frame: game over leads to stop, being in range
 * leads to facing the target and attacking, and otherwise EnemyType decides when to chase.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyWait : EnemyState
{
    private float time;
    public void Init(Enemy enemy)
    {
    }

    public void Update(Enemy enemy)
    {
        if (enemy.Target.GameOverFlag)
        {
            enemy.changeState(enemy.stateStop);
        } else
        {
            if (enemy.RangeFlag)
            {
                enemy.transform.LookAt(enemy.Target.transform.position);
                enemy.changeState(enemy.stateAttack);
            }
            else
            {
                time += Time.deltaTime;

                NavMeshHit hit;
                // A MaxSpeed of 0 keeps the enemy waiting until the target is in range.
                if(enemy.MaxSpeed != 0)
                {
                    if (enemy.EnemyType == "normal")
                    {
                        // "normal" chases after waiting longer than KeepTime; with KeepTime 2 the
                        // chase starts on the first frame past 2 seconds.
                        if (time > enemy.KeepTime)
                        {
                            time = 0f;
                            enemy.NavMeshAgent.isStopped = false;
                            enemy.NavMeshAgent.speed = enemy.MaxSpeed;
                            enemy.Animator.SetBool("isRunning", true);
                            enemy.changeState(enemy.stateMove);
                        }

                    }
                    else if (enemy.EnemyType == "search")
                    {
                       // NavMeshAgent.Raycast returns false when the navmesh line to the target is
                       // unobstructed, so "search" chases only with a clear line to the target.
                       if (!enemy.NavMeshAgent.Raycast(enemy.Target.transform.position, out hit))
                       {
                            time = 0f;
                            enemy.NavMeshAgent.isStopped = false;
                            enemy.NavMeshAgent.speed = enemy.MaxSpeed;
                            enemy.Animator.SetBool("isRunning", true);
                            enemy.changeState(enemy.stateMove);
                        }
                    }
                }
           }
        }
    }
}
