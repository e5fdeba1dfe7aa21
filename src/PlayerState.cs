/*
 * State interface whose Init and Update each receive the PlayerController.
 */
using UnityEngine;

public interface PlayerState {

  void Init(PlayerController ctr);

  void Update(PlayerController ctr);
}
