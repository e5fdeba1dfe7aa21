/*
 * Death state: hides the beam, cancels the player's coroutines and starts muteki, then after the
 * death animation shows game over, deletes enemies and boss, hides the canvas and destroys the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDeath : PlayerState
{
    public void Init(PlayerController ctr)
    {
        ctr.ShotLine.gameObject.SetActive(false);
        ctr.StopAllCoroutines();
        ctr.StartCoroutine(DeathAnim(ctr));
        ctr.StartCoroutine(ctr.muteki());
    }

    public void Update(PlayerController ctr)
    {
    }

    public IEnumerator DeathAnim(PlayerController ctr)
    {
        ctr.DamageSE();
        // Touch input is switched off before the animation starts.
        ctr.room.getTouchEv.enabled = false;
        ctr.animator.Play("Death");
        yield return null;
        yield return new WaitForAnimation(ctr.animator);
        ctr.room.gameOverImageActive();
        ctr.room.EnemyDelete();
        ctr.room.BossDelete();
        ctr.room.ActiveCanvas(false);
        GameObject.Destroy(ctr.gameObject);
    }
}
