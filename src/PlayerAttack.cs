/*
 * Attack state: fires a shot, plays the attack animation with tobeRigid set while holding the
 * player still, then returns to wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : PlayerState
{
    public void Init(PlayerController ctr)
    {
        ctr.StartCoroutine(AttackAnim(ctr));
    }

    public void Update(PlayerController ctr)
    {
        ctr.Rigid.velocity = Vector3.zero;
    }

    public IEnumerator AttackAnim(PlayerController ctr)
    {
        ctr.Shot.BulletShoot();
        ctr.animator.CrossFade("Attack", 0, 0, 0.2f);
        ctr.animator.SetBool("tobeRigid", true);
        // The extra frame lets the crossfade take effect before the wait begins.
        yield return null;
        yield return new WaitForAnimation(ctr.animator);
        ctr.animator.SetBool("tobeRigid", false);
        ctr.ChangeState(ctr.waitState);
    }
}
