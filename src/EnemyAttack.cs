/*
 * Attack state: the agent is swapped for NavObs, then each attack cycle runs as two coroutines, a
 * delayed damage check and an animation wait that either loops another attack while the target
 * stays in range or hands back to the wait state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttack : EnemyState
{
    private bool animationFlag;
    public void Init(Enemy enemy)
    {
        enemy.NavMeshAgent.enabled = false;
        enemy.NavObs.enabled = true;
        animationFlag = false;
    }

    public void Update(Enemy enemy)
    {
        enemy.NavMeshAgent.velocity = Vector3.zero;
        if (enemy.Target.GameOverFlag)
        {
            enemy.changeState(enemy.stateWait);
            return;
        }
        // StartCoroutine runs WaitAttack up to its first yield at once, so animationFlag is
        // already true on the next frame and each cycle starts only once.
        if (!animationFlag)
        {
            enemy.StartCoroutine(DamageCoroutine(enemy));
            enemy.StartCoroutine(WaitAttack(enemy));
        }
    }

    private IEnumerator DamageCoroutine(Enemy enemy)
    {
        yield return new WaitForSeconds(0.9f);
        // Damage lands 0.9 s into the swing, and only if Col.AttackFlag is set and the target's
        // MutekiFlag is clear.
        if (enemy.Col.AttackFlag && !enemy.Target.MutekiFlag)
        {
            bool flag = false;
            enemy.Target.setHP(enemy.AttackDamage,ref flag);
            enemy.setLastFlag(flag);
        }
    }

    private IEnumerator WaitAttack(Enemy enemy)
    {
        animationFlag = true;
        enemy.Animator.Play("Attack");
        yield return null;
        yield return new WaitForAnimation(enemy.Animator);

        enemy.transform.LookAt(enemy.Target.transform.position);
        if (!enemy.RangeFlag)
        {
            enemy.NavObs.enabled = false;
            enemy.NavMeshAgent.enabled = true;
            enemy.NavMeshAgent.isStopped = false;
            enemy.changeState(enemy.stateWait);
        }
        else
        {
            animationFlag = false;
        }
    }
}
