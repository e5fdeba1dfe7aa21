/*
 * Idle state. While not fading, it holds the player still and switches to stance or move according
 * to the animator's toStand and isRunning flags; if both are set, the move change runs last.
 */
using UnityEngine;

public class PlayerWait : PlayerState {
  public void Init(PlayerController ctr) {}
  
  public void Update(PlayerController ctr) {

    if(ctr.IsFading == false) { 
    ctr.Rigid.velocity = Vector3.zero;

    if (ctr.animator.GetBool("toStand") == true) {
      ctr.ChangeState(ctr.stanceState);
    }
    
    if (ctr.animator.GetBool("isRunning") == true) {
      ctr.ChangeState(ctr.moveState);
    }
    }
  }
}
