/*
 * Runs the boss's summon skill. Init reads the rows between the Summon marker and the "EndSummon"
 * row as coffin points, mapping column 0 to column 1. Each time the skill is chosen, DataInit
 * counts the enemies already under the enemy root. Attack then waits for the charge time, creates
 * coffins through the appearance if that count is below 10, clears the move count and returns to
 * the wait state.
 */
using System.Collections.Generic;
using UnityEngine;

public class SummonSkill : BaseSkill
{
    private int coffinNum;
    private int currentCoffinNum; 
    private int stSummon;
    private int endSummon;

    private float time;

    //最大数
    private const int maxCoffinNum = 10;

    Dictionary<string, string> coffinpoint = new Dictionary<string, string>();

    public void DataInit(Boss boss)
    {
        time = 0.0f;
        // The count is refreshed from live children each time, so enemies that are destroyed free
        // up room.
        currentCoffinNum = boss.EnemyRoot.transform.childCount;
    }
    public void Init(List<string[]> bossData)
    {
        time = 0.0f;
        for (int i = 0; i < bossData.Count; i++)
        {
            if (bossData[i][1] == "Summon")
            {
                // The points start one row after the marker. For example, a marker at row 4 and
                // EndSummon at row 8 give rows 5 to 7, so coffinNum is 3.
                stSummon = i + 1;
            }
            if (bossData[i][0] == "EndSummon")
            {
                endSummon = i;
            }
        }
        coffinNum = endSummon - stSummon;

        for (int i = stSummon; i < endSummon; i++)
        {
            // Dictionary.Add throws if two point rows share the same column 0 value.
            coffinpoint.Add(bossData[i][0], bossData[i][1]);
        }
    }
    public void Attack(Boss boss)
    {
        time += Time.deltaTime;
        if (time > boss.chargeTime)
        {
            boss.BossAnimator.SetBool("charge", false);
            boss.SinkEffect.Stop();
            // The cap is checked before the addition. A count of 9 with coffinNum 3 still summons
            // and reaches 12.
            if (currentCoffinNum < maxCoffinNum)
            {
                currentCoffinNum += coffinNum;
                boss.Appearance.BossCoffinCreate(coffinpoint, boss.EnemyRoot);
            }
            boss.MoveCountClear();
            time = 0.0f;
            boss.changeState(boss.StateWait);
        }
    }
}
