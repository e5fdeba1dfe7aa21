/*
 * Splits a room's rows of string fields into coffin and wave spawn data. Marker rows in column 0
 * (Coffin and EndCoffin, Wave and EndWave) bound each section, and only the rows strictly between
 * the markers are read. If a marker appears twice, the last one wins. The bounds are kept in
 * fields, so a section without markers reuses the previous call's bounds, or reads nothing on a
 * new instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/*
 * エネミー生成情報の解体クラス
 */
public class CreateListManager
{
    private int stWave;
    private int endWave;
    private int stCoffin;
    private int endCoffin;

    #region CoffinCreateParse
    //棺桶情報をDictionaryにパースする関数
    public void CoffinParse(List<string[]> roomData, ref Dictionary<string,string> coffinDictionary)
    {
        for (int i = 0; i < roomData.Count; i++)
        {
            if (roomData[i][0].Equals("Coffin"))
            {
                stCoffin = i + 1;
            }

            if (roomData[i][0].Equals("EndCoffin"))
            {
                endCoffin = i;
            }

        }
        for (int j = stCoffin; j < endCoffin; j++)
        {

            // Column 0 is the point name and column 1 the enemy name; a repeated point name makes
            // Add throw.
            coffinDictionary.Add(roomData[j][0], roomData[j][1]);
        }
    }
    #endregion

    #region EnemyWaveParse
    //敵情報をListにパースする関数
    public void WaveParse(List<string[]> roomData,ref List<WaveStruct[]> waveList)
    {
        for (int i = 0; i < roomData.Count; i++)
        {
            if (roomData[i][0].Equals("Wave"))
            {
                stWave = i + 1;
            }

            if (roomData[i][0].Equals("EndWave")) {
                endWave = i;
            }
        }

        //Waveの中の揃えるための一時保管場所
        SortedDictionary<string, List<WaveStruct>> tempList = new SortedDictionary<string, List<WaveStruct>>();

        // Rows are grouped by the wave key in column 0, with the point in column 1 and the enemy
        // in column 2, so each row needs three fields.
        for (int i = stWave; i < endWave; i++){
            //tempKeyに現在読んでいるキーを保存
            string tempKey = roomData[i][0];

            //tempListに読んでいるキーがなかったらtempListにキーと新しいリストを追加
            if (tempList.ContainsKey(tempKey) == false) {
              var WsList = new List<WaveStruct>();

              tempList.Add(tempKey, WsList);
            }

            //tempListに読んでいるキーがあったらその隣のWaveStructにWaveStructを追加
            WaveStruct WS = new WaveStruct();
            WS.PointName = roomData[i][1];
            WS.EnemyName = roomData[i][2];

            tempList[tempKey].Add(WS);

        }

        //tempListの順番をそろえる為に、行を入れ替えたものをもう一度保管
        foreach (KeyValuePair<string, List<WaveStruct>> kvp in tempList)  {
            // Each group becomes one wave array in key order. SortedDictionary compares keys as
            // strings, so keys 1, 2 and 10 come out as 1, 10, 2.
            waveList.Add(kvp.Value.ToArray());
        }
    }
    #endregion
}
