/*
 * Idle state during game over: stops the run animation and returns to wait once GameOverFlag
 * clears.
 */
using UnityEngine;

public class EnemyStop : EnemyState
{
    public void Init(Enemy enemy)
    {
        enemy.Animator.SetBool("isRunning",false);
    }

    public void Update(Enemy enemy)
    {
        if (!enemy.Target.GameOverFlag)
        {
            enemy.changeState(enemy.stateWait);
        }
    }
}
