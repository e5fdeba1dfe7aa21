/*
 * State interface whose Init and Update each receive the Boss instance.
 */
using UnityEngine;
using UnityEngine.UI;

public interface BossState {

  void Init(Boss boss);

  void Update(Boss boss);
}
