/*
 * Stagger state: the coroutine stops the agent and shows the damage effect while the Desperate
 * animation plays, then restarts the agent, removes the effect and returns to the wait state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDesperate : BossState
{
    public void Init(Boss boss)
    {
        boss.StartCoroutine(WaitAnim(boss, "Desperate"));
    }

    public void Update(Boss boss)
    {

    }

    public IEnumerator WaitAnim(Boss boss, string animationName)
    {
        boss.NavMeshAgent.isStopped = true;
        GameObject effect = Object.Instantiate(boss.DamageEffect, boss.transform);
        boss.BossAnim.Play(animationName);
        yield return null;

        yield return new WaitForAnimation(boss.BossAnim);
        boss.NavMeshAgent.isStopped = false;
        Object.Destroy(effect);
        // Going through changeState also stops coroutines and clears the bat effect before waiting
        // resumes.
        boss.changeState(boss.StateWait);
    }
}
