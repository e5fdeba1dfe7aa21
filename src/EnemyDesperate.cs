/*
 * Hit-reaction state: cancels the enemy's coroutines, holds it in place with NavObs instead of the
 * agent, plays the animation with a damage effect parented to the enemy, then restores the agent
 * and returns to wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDesperate : EnemyState
{
    public void Init(Enemy enemy)
    {
        enemy.NavMeshAgent.enabled = false;
        enemy.NavObs.enabled = true;
        enemy.StopAllCoroutines();
        enemy.StartCoroutine(WaitAnim(enemy,"Desperate"));
    }

    public void Update(Enemy enemy)
    {
    }

    public IEnumerator WaitAnim(Enemy enemy, string animationName)
    {
        GameObject effect = GameObject.Instantiate(enemy.Appear.getDamageEffect,enemy.transform);
        enemy.Animator.Play(animationName);
        yield return null;
        yield return new WaitForAnimation(enemy.Animator);
        enemy.NavObs.enabled = false;
        enemy.NavMeshAgent.enabled = true;
        GameObject.Destroy(effect);
        enemy.changeState(enemy.stateWait);
    } 
}
