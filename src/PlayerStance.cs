/*
 * Aiming state. Init plays the stance sound and shows the aim line. Each Update switches to attack
 * once the animator's toStand flag clears, and turns the player toward the touch angle.
 */
using UnityEngine;

public class PlayerStance : PlayerState {
  public void Init(PlayerController ctr) {
    ctr.StanceSound.Play();
    ctr.ShotLine.gameObject.SetActive(true);
  }

  public void Update(PlayerController ctr) {
    if (ctr.animator.GetBool("toStand") == false) {
      ctr.ShotLine.gameObject.SetActive(false);
      // There is no return here, so the rotation below still runs in the frame the state changes.
      ctr.ChangeState(ctr.attackState);
    }
    
    float PosAngle   = TouchManager.Instance.getRadian();
    float tx = Mathf.Cos(-PosAngle);
    float ty = 0;
    float tz = -Mathf.Sin(-PosAngle);
    Vector3 direction = new Vector3(tx, ty, tz);
    // An angle of 0 radians gives (1, 0, 0). Rotating by the camera makes that direction relative
    // to the screen, and zeroing y keeps the player upright.
    direction = Camera.main.transform.rotation * direction;
    direction.y = 0;
    ctr.gameObject.transform.rotation = Quaternion.LookRotation(direction);

    // 左スティックが傾いている時の処理
    Vector3 posVector = TouchManager.Instance.getLeftNormalizePos();
    Vector3 direEuler;
    direEuler.x = posVector.y;
    direEuler.y = 0;
    direEuler.z = posVector.x * -1;
  }
}
