/*
 * Player state for taking a hit. Init hides the aim line, stops the controller's coroutines, and
 * starts the hit animation, the muteki coroutine and a flash of about two seconds. When the
 * animation ends the player returns to the wait state. Until then, Update keeps the player still.
 */
using UnityEngine;
using System.Collections;

public class PlayerDesperate : PlayerState {
  public void Init(PlayerController ctr) {
    ctr.ShotLine.gameObject.SetActive(false);
    // Stopping first ends any flash from an earlier hit before the new coroutines start.
    ctr.StopAllCoroutines();
    ctr.StartCoroutine(DamageAnim(ctr));
    ctr.StartCoroutine(ctr.muteki());
    ctr.StartCoroutine(Flashing(ctr));
  }

  public void Update(PlayerController ctr) {
    ctr.Rigid.velocity = Vector3.zero;
  }

  private IEnumerator DamageAnim(PlayerController ctr) {
    ctr.DamageSE();

    ctr.animator.Play("Desperate");
    yield return null;
    yield return new WaitForAnimation(ctr.animator);
    ctr.ChangeState(ctr.waitState);
  }

  private IEnumerator Flashing(PlayerController ctr) {
    float startTime = Time.time;

    while (true) {
      float progress = Time.time - startTime;

      if (progress > 2) {
        // Turns every renderer back on, so an odd number of toggles cannot leave the player
        // hidden.
        RendererInit(ctr);
        break;
      }

      foreach (Transform child in ctr.gameObject.transform) {
        Renderer r = child.gameObject.GetComponent<Renderer>();
        if (r != null) {
          r.enabled = !r.enabled;
        }
      }
      
      yield return new WaitForSeconds(0.07f);
    }
  }

  private void RendererInit(PlayerController ctr) {
    foreach (Transform child in ctr.gameObject.transform) {
      Renderer r = child.gameObject.GetComponent<Renderer>();
      if (r != null) {
        r.enabled = true;
      }
    }
  }
}
