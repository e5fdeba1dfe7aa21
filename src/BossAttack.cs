/*
 * Attack state: on entry it picks one skill from the boss's list at random and resets it, then
 * calls that skill's Attack every frame; Random.Range excludes its upper bound, so an empty list
 * makes the index lookup throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossAttack : BossState
{
    private int skillNum;
    public void Init(Boss boss)
    {
        this.skillNum = Random.Range(0, boss.SkillList.Count);
        boss.SkillList[skillNum].DataInit(boss);
    }

    public void Update(Boss boss)
    {
        boss.SkillList[skillNum].Attack(boss);
    }
}
