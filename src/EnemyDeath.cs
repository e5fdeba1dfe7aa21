/*
 * Death state: stops the enemy's running coroutines and disables its child capsule collider so it
 * takes no more hits, then plays the death animation with an effect, destroys both and, for an
 * enemy with hasKey, drops a DoorKey copy with its effect attached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDeath : EnemyState
{
    IEnumerator routine;
    public void Init(Enemy enemy)
    {
        enemy.StopAllCoroutines();
        enemy.GetComponentInChildren<CapsuleCollider>().enabled = false;
        enemy.StartCoroutine(WaitAnim(enemy, "Death"));
    }

    public void Update(Enemy enemy)
    {
      
    }

    public IEnumerator WaitAnim(Enemy enemy, string animationName)
    {
        GameObject effect = GameObject.Instantiate(enemy.Appear.getDeathEffect,enemy.transform.position,Quaternion.identity);
        enemy.Animator.Play(animationName);
        yield return null;
        yield return new WaitForAnimation(enemy.Animator);
        GameObject.Destroy(effect);
        // Destroy takes effect after the current frame's update, so enemy.transform can still be
        // read below.
        GameObject.Destroy(enemy.gameObject);

        if (enemy.hasKey)
        {
            Vector3 pos;
            pos = enemy.transform.position;
            pos.y = enemy.Appear.DoorKey.transform.position.y;

            GameObject insKey = GameObject.Instantiate(enemy.Appear.DoorKey, pos, enemy.Appear.DoorKey.transform.rotation);
            GameObject effKey = GameObject.Instantiate(enemy.Appear.KeyEffect);
            effKey.transform.parent = insKey.transform;
            effKey.transform.localPosition = Vector3.zero;
        }
    }
}
