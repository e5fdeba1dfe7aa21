/*
 * Builds a dictionary of enemy stats keyed by the first column of CSV/Enemy, skipping row 0. Each
 * row maps its prefab path to one of two preloaded prefabs and parses columns 2 to 11 into an
 * EnemyStruct. The dictionary is a field, so a repeated call returns the same instance, and ids
 * already present are left as they were.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EnemyData
{
    private List<string[]> enemyMaster = new List<string[]>();
    private Dictionary<string, EnemyStruct> enemyDic = new Dictionary<string, EnemyStruct>();
    private CSVParse parse = new CSVParse();

    private string enemy1path = "Prefab/Entity/Enemy/Enemy";
    private string enemyKeypath = "Prefab/Entity/Enemy/EnemyHasKey";

    public Dictionary<string, EnemyStruct> DataCreate()
    {
        //プレハブを入れる
        GameObject enemy1Prefab = Resources.Load(enemy1path) as GameObject;
        GameObject enemyKeyPrefab = Resources.Load(enemyKeypath) as GameObject;

        enemyMaster = this.parse.Parse("CSV/Enemy");
        //一つずつ取り出してディックに入れる
        for (int i = 1; i < enemyMaster.Count; ++i)
        {
            // When an id appears twice, the first row is kept and later duplicates are skipped.
            if (enemyDic.ContainsKey(enemyMaster[i][0]))
            {
                continue;
            }
            EnemyStruct enemyStructContainer = new EnemyStruct();
            //プレハブを入れてく
            if (enemyMaster[i][1].Equals(enemy1path))
            {
                // The path in column 1 must match a load path exactly. Any other path leaves
                // enemyprefab unset.
                enemyStructContainer.enemyprefab = enemy1Prefab;
            }
            else if (enemyMaster[i][1].Equals(enemyKeypath))
            {
                enemyStructContainer.enemyprefab = enemyKeyPrefab;
            }
            // The integer columns parse with the current culture, while Scale uses the invariant
            // culture. A non-numeric cell throws and stops the whole build.
            enemyStructContainer.HP = int.Parse(enemyMaster[i][2]);
            enemyStructContainer.Speed = int.Parse(enemyMaster[i][3]);
            enemyStructContainer.MoveKeepTime = int.Parse(enemyMaster[i][4]);
            enemyStructContainer.WaitKeepTime = int.Parse(enemyMaster[i][5]);
            enemyStructContainer.Attack = int.Parse(enemyMaster[i][6]);
            enemyStructContainer.Score = int.Parse(enemyMaster[i][7]);
            enemyStructContainer.Scale = float.Parse(enemyMaster[i][8], CultureInfo.InvariantCulture);
            enemyStructContainer.Type = enemyMaster[i][9];
            enemyStructContainer.ColliderType = enemyMaster[i][10];
            // bool.Parse accepts "true" or "false" in any letter case and throws on anything else.
            enemyStructContainer.HasKey = bool.Parse(enemyMaster[i][11]);
            enemyDic.Add(enemyMaster[i][0], enemyStructContainer);
        }
        // The returned dictionary is this field itself, not a copy.
        return enemyDic;
    }
}
