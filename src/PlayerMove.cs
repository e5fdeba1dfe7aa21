using UnityEngine;

public class PlayerMove : PlayerState {
  // 移動速度(1秒あたり)
  private const float speed = 5f;

  public void Init(PlayerController ctr) {}

  public void Update(PlayerController ctr) {
    // Pressing the right pad takes the stance; letting go of the left stick goes back to waiting.
    if (ctr.animator.GetBool("toStand") == true) {
      ctr.ChangeState(ctr.stanceState);
      return;
    }
    if (ctr.animator.GetBool("isRunning") == false) {
      ctr.ChangeState(ctr.waitState);
      return;
    }

    // 左スティックの向きをカメラの向きで回して、床の上で進む向きにする
    Vector3 posVector = TouchManager.Instance.getLeftNormalizePos();
    Vector3 direction = new Vector3(posVector.x, 0, posVector.y);
    direction = Camera.main.transform.rotation * direction;
    direction.y = 0;
    if (direction == Vector3.zero) {
      ctr.Rigid.velocity = Vector3.zero;
      return;
    }
    direction = direction.normalized;
    ctr.Rigid.velocity = direction * speed;
    ctr.gameObject.transform.rotation = Quaternion.LookRotation(direction);
  }
}
