/*
 * On start, reads the "Stage" CSV and maps each stage name to its list of room CSV names. It
 * stores the selected stage's list in NextStageSingleton, then has RoomManager load the first room
 * and fade into it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RoomManagerを持っているステージ準備クラス
/// </summary>
[RequireComponent(typeof(RoomManager))]

public class StageDataManager : MonoBehaviour {

    RoomManager roomManager;//生成してるオブジェクトクラスマネージャー

    //ステージ名
    public string stageName;
    //ステージ番号
    public int stageNum;

    List<string[]> stageData = new List<string[]>();//csvで取り出したルームの情報

    Dictionary<string, string[]> stageDictionary = new Dictionary<string, string[]>();
    CSVParse parse = new CSVParse();

    public int[] defaultClearTime = new int[5];//デフォルトのステージのクリアタイム
    public int[] defaultScore = new int[5];    //デフォルトのステージのスコア





    // Use this for initialization
    void Start () {

    
        stageData = parse.Parse("Stage");//「Stage」ファイルのcsv情報を取り出す

        Create();
        // TryGetValue writes null into stageAll when the selected stage name is not in the
        // dictionary.
        stageDictionary.TryGetValue(StageNameSingleton.GetInstance().getStageName(), out NextStageSingleton.GetInstance().stageAll);


        roomManager = this.GetComponent<RoomManager>();

        // Must run before StartFadeOut, because StartCoroutine runs it at once up to its first
        // yield and it calls RoomInstantiate on this data. The counter is advanced only
        // afterwards, so the first room shows as 1 of N.
        roomManager.RoomDataListCreate(NextStageSingleton.GetInstance().stageAll[NextStageSingleton.GetInstance().getCurrentStageNum()]);

        roomManager.MasterDataCreate();//教師データ生成

        StartCoroutine(roomManager.StartFadeOut());

        NextStageSingleton.GetInstance().toAddNowStageNum();
    }

    /// <summary>
    /// Example row "x,S1,R1,R2,EndStageInfo,500,120": the cells from index 2 give R1 and R2 (Cnt 2)
    /// under key S1. 500 is stored as the default score and 120 as the clear time, both at the
    /// row's index. A row whose first room cell is empty gets no entry.
    /// </summary>
    public void Create()
    {
        //1ステージごとに情報を埋め込めている
        for (int i = 0; i < stageData.Count; i++)
        {
            int Cnt = 0;//情報の個数を所得しておく
            int j = 2;//ステージ番号の位置から（※CSVは1から始まってるためstageData[i][2]でファイルの時のステージ番号のところ言う）//ネーム部分の所からはじめる
            while(j< stageData[i].Length)
            {
                //ステージの終わりの部分を見つけたら適切な位置に入れる
                if (stageData[i][j] == "EndStageInfo")
                {
                    defaultClearTime[i] = int.Parse(stageData[i][j + 2]);
                    defaultScore[i] = int.Parse(stageData[i][j + 1]);
                }

                if (string.IsNullOrEmpty(stageData[i][j]) || stageData[i][j] == "EndStageInfo")//文字列が空だったりEndStageInfoだったら
                {
                    break;
                }
                j++;
                Cnt++;
            }

                string[] stage = new string[Cnt];//ステージの情報をコピる楽（〇ステージのCntが入っている）

                Array.Copy(stageData[i], 2, stage, 0, Cnt);//2番めから始まってるため(0ではないので)

                if (Cnt > 0)
                {
                    stageDictionary.Add(stageData[i][1], stage);// ディクショナリに
                }
            
        }
    }


}
