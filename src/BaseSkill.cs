/*
 * Interface whose implementers get the Boss for data setup and for attacking.
 */
using UnityEngine;

public interface BaseSkill {

  void DataInit(Boss boss);

  void Attack(Boss boss);
}
