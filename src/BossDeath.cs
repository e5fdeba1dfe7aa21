/*
 * Death state: Init starts a coroutine that stops the agent, adds the boss score to the player,
 * tells the room manager, and plays the death effect and animation. After waiting for the
 * animation to end, it marks the clear and shows the clear UI, then destroys the boss. Update is
 * empty because the coroutine does all the work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDeath : BossState
{
    public void Init(Boss boss)
    {
        boss.StartCoroutine(WaitAnim(boss, "Death"));
    }

    public void Update(Boss boss)
    {

    }

    public IEnumerator WaitAnim(Boss boss, string animationName)
    {
        boss.StopCoroutine("WaitAnim");
        boss.NavMeshAgent.isStopped = true;
        boss.PlayerController.Score += boss.score;
        boss.RoomManager.EnemyDelete();
        GameObject effect = Object.Instantiate(boss.DeathEffect, boss.transform);
        boss.BossAnim.Play(animationName);
        // One frame passes so the animator can enter the new state before the wait for the
        // animation starts.
        yield return null;

        yield return new WaitForAnimation(boss.BossAnim);
        Object.Destroy(effect);
        boss.PlayerController.AnimInit();
        boss.PlayerController.changeClearFlag();
        boss.RoomManager.gameClearImageActive();
        boss.RoomManager.ActiveCanvas(true);
        Object.Destroy(boss.gameObject);
    }
}
