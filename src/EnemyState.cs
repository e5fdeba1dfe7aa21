/*
 * State interface whose Init and Update each receive the Enemy instance.
 */
using UnityEngine;

public interface EnemyState {

  void Init(Enemy enemy);

  void Update(Enemy enemy);
}
