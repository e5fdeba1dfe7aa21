/*
 * Turns the boss data rows into skill objects, in row order: each row whose second column is
 * "Warp", "Summon" or "Bat" adds one matching skill. Warp damage comes from the first column of
 * the next row. Summon and Bat read their own settings in Init by scanning all rows again, so a
 * repeated marker adds another skill with the same settings.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキルを生成するクラス
/// </summary>
public class SkillFactory
{
    void Start()
    {

    }

    public List<BaseSkill> SkillCreate(List<string[]> bossData, Boss boss)
    {
        List<BaseSkill> prefabList = new List<BaseSkill>();
        for (int i = 0; i < bossData.Count; i++)
        {
            if (bossData[i][1] == "Warp")
            {
                WarpSkill warp = new WarpSkill();
                warp.AttackDamage = int.Parse(bossData[i + 1][0]);
                prefabList.Add(warp);
            }
            if (bossData[i][1] == "Summon")
            {
                SummonSkill summon = new SummonSkill();
                summon.Init(bossData);
                prefabList.Add(summon);
            }
            if (bossData[i][1] == "Bat")
            {
                BatSkill bat = new BatSkill();
                // The boss keeps this bat instance because its changeState calls SkillClear on it.
                boss.setBatAttack(bat);
                bat.Init(boss, bossData);
                prefabList.Add(bat);
            }
        }
        return prefabList;
    }
}
