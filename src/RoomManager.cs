/*
 * Builds one room at a time from a room CSV, loading prefabs from Resources as children named by
 * their file name so that StageDataDelete can find them later, and places the player, waves and
 * coffins or a boss. StartFadeOut opens the first room. Clear starts FadePanel, which freezes
 * input and the timer, fades out, and loads either the next room listed in NextStageSingleton or
 * the result scene. FadeOutPanel then fades back in and restores input. nextWave spawns the
 * remaining waves one at a time after a delay, and waveCount is shared by these methods and the
 * on-screen counters.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.EventSystems;

/// <summary>
/// 1部屋ごとのゲームの進行を管理するクラス
/// </summary>
public class RoomManager : MonoBehaviour
{
    [SerializeField] StopWatch timeManager;
    [SerializeField] EventSystem touchEvent;

    [SerializeField] AudioSource dooropenSE;
    [SerializeField] KoukokuScript koukoku;

    CSVParse parse = new CSVParse();//CSVを扱う
    /// <summary>
    /// Rows of the current room CSV, read by row at cell [i][1]: 0 is the room type ("Room" or
    /// "Boss"), 1 the room prefab path, 2 the obstacle or boss prefab path, 3 the spawner prefab
    /// path and 4 the boss coffin prefab path.
    /// </summary>
    List<string[]> roomData = new List<string[]>();

    Transform currentRoom;

    CreateListManager listManager = new CreateListManager(); 
    EnemyData masterData = new EnemyData();
    Dictionary<string, EnemyStruct> enemyDictionary = new Dictionary<string, EnemyStruct>();

    [SerializeField] Image waveImage;


    /// <summary>
    /// Each of these holds the Resources path last built, so a room that shares its room or
    /// obstacle prefab with the previous one keeps the existing objects.
    /// </summary>
    string beforeStageRoomName ="Null";//何回も生成しないようにするもの
    string beforeobstacleName = "Null";
    string beforeSpawnerName = "Null";

    /// <summary>
    /// 元の部屋
    /// </summary>
    GameObject roomprefab;

    /// <summary>
    /// 現在の部屋
    /// </summary>
    GameObject room;

    /// <summary>
    /// 自機
    /// </summary>
    GameObject player;
    PlayerController playerCtr;

    [SerializeField] Image gameoverImage;
    [SerializeField] Image gameclearImage;


    [SerializeField] AudioSource roomBGM;
    [SerializeField] AudioClip bossBGM;

    [SerializeField] AudioSource roomChangeSE;
    [SerializeField] AudioSource gameClearSE;
    [SerializeField] AudioSource gameOverSE;



    /// <summary>
    /// Num[0] shows the room counter and Num[1] the wave counter.
    /// </summary>
    [SerializeField] Text[] Num = new Text[2];
    [SerializeField] Canvas padCanvas;
    [SerializeField] ChangeCamera cameraChange;

    CanvasGroup padCanvasGroup;

    List<WaveStruct[]> waveList;

    Dictionary<string, string> coffinDictionary;

    Transform playerPoints;
    Transform bossStartPoint;
    GameObject goal;

    [SerializeField] Appear appearance;

    /// <summary>
    /// Number of waves already started in the current room, which is also the index of the next
    /// wave; it is set back to 0 before each room.
    /// </summary>
    int waveCount = 0;

    [SerializeField]PlayerEventManager pleventManager;

    GameObject boss;
    GameObject coffinPoint;
    DoorScript doorScript;

    [SerializeField] CalcResultManager calcResult;



    [SerializeField] Animator roomChangePanel;

    [SerializeField] touch leftTouch;//左のタッチを操作する用

    public EventSystem getTouchEv
    {
        get{
            return touchEvent;
        }
    }

    public KoukokuScript Koukoku
    {
        get { return koukoku; }
    }

    public void DoorOpenSE()
    {
        // PlayerPrefs.GetFloat returns 0 for a key that was never saved, so these sounds stay
        // silent until an "SE" volume has been stored.
        dooropenSE.volume = PlayerPrefs.GetFloat("SE");
        dooropenSE.Play();
    }

    
    public AudioSource GameClearSE
    {
       get { return gameClearSE; }
    }

    public AudioSource GameOverSE
    {
        get {return gameOverSE; }
    }

    public ChangeCamera Direction
    {
        get{ return cameraChange; }
    }

    public Canvas pad
    {
        get{
            return padCanvas;
        }
    }

    public DoorScript Door
    {
        get
        {
            return doorScript;
        }
    }

    public void ActiveCanvas(bool clearFlag)
    {
        // Started on calcResult, so the coroutine belongs to that component rather than to this
        // one.
        calcResult.StartCoroutine(calcResult.wait(playerCtr,clearFlag));
    }

    public void MasterDataCreate()//教師データのList生成
    {
        enemyDictionary = masterData.DataCreate();
    }

    /// <summary>
    /// 何ステージ目か
    /// それをもとにcsvファイルを読み込んでstringのlist作る
    /// </summary>
    /// <param name="stageName"></param>
    public void RoomDataListCreate(string stageName)
    {
        roomData = parse.Parse(stageName);
    }

    /// <summary>
    /// ゲームオーバーになった時の画面処理
    /// </summary>
    public void gameOverImageActive()
    {
        padCanvas.gameObject.SetActive(false);
        gameoverImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 最後まで終わったときの処理
    /// </summary>
    public void gameClearImageActive()
    {
        padCanvas.gameObject.SetActive(false);
        //最終ステージまでクリアしたことを記録しておく
        SaveData.SetBool(StageNameSingleton.GetInstance().NextStage(), true);
        gameclearImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 部屋の生成(保険として通路の場合も呼んでるの有)
    /// </summary>
    public void RoomCreate()
    {
    ///そのステージの一つ目と二つ目以降で処理が変わるので
        ///一つ目のステージの場合
        if (beforeStageRoomName != roomData[1][1])
        {
            // Only taken when the room path differs from the last one built. The old room is found
            // by its trimmed file name, the same form used to name the new instance below.
            string exname = Path.GetFileName(beforeStageRoomName).TrimEnd();
            //roomを削除しておく
            StageDataDelete(Path.GetFileName(exname));

            beforeStageRoomName = roomData[1][1];

            string ename = Path.GetFileName(beforeStageRoomName).TrimEnd();

            roomprefab = Resources.Load(roomData[1][1]) as GameObject;
            room = Instantiate(roomprefab,this.transform);
            room.name = ename;

            //プレイヤーはすでにいる
        }
        ///二つ目以降だったらドアを閉める処理
        else
        {
            // Same room as before: the DoorScript found by the previous Search is reused to close
            // the door.
            Door.DoorClose();
        }

        //部屋の中をサーチする
        Search(room);
    }

    /// <summary>
    /// 部屋の障害物を作るメソッド
    /// </summary>
    public void RoomObjCreate()
    {
        // Example: rooms listing obstacle paths A, A, B build A once, keep it for the second room,
        // then delete A and build B.
        if (beforeobstacleName != roomData[2][1])//前回の部屋と違うとき
        {
            //そのステージの障害物を削除する
            StageDataDelete(System.IO.Path.GetFileName(beforeobstacleName));

            beforeobstacleName = roomData[2][1];//障害物を代入しておく

            string nuname = Path.GetFileName(beforeobstacleName);



            GameObject obstacle = Resources.Load(roomData[2][1]) as GameObject;
            GameObject Obstacle = Instantiate(obstacle, this.transform);
            Obstacle.name = nuname;
            //障害物にコンポーネントをアタッチする
            ObstacleAttach(Obstacle);
        }
    }

    /// <summary>
    /// 今入っている部屋の情報を元に生成する
    /// </summary>
    public void RoomInstantiate()
    {
        //部屋インスタンス
        RoomCreate();

        // Every room starts the player here, and InitMove sends it toward the PlayerStartPoint
        // found by Search, so RoomCreate must run before this.
        Vector3 playerStartPos = new Vector3(-14f, 0.0f, 0.0f);

        //音量調整
        dooropenSE.volume = PlayerPrefs.GetFloat("SE");
        roomBGM.volume = PlayerPrefs.GetFloat("BGM");

        //スポナー生成
        // The previous room's spawner is removed even when this room lists the same one, since a
        // new one is created below.
        StageDataDelete(Path.GetFileName(beforeSpawnerName));
        beforeSpawnerName = roomData[3][1];//取り出したスポナーの名前を入れ替える

        GameObject spawner = Resources.Load(roomData[3][1]) as GameObject;//ロード部分

        // This comes after StageDataDelete because Unity's Destroy takes effect at the end of the
        // frame. Deleting by name after naming this instance would remove the new spawner as well.
        GameObject Spawner = Instantiate(spawner, this.transform);//スポナーのインスタンス

        // Named by file part so the next room can remove it through StageDataDelete.
        Spawner.name = Path.GetFileName(beforeSpawnerName);

        //プレイヤー生成
        if (player == null)
        {
            // First room only: the player is created once and wired to the event manager, HP
            // manager and this RoomManager; later rooms only move it back to the start.
            padCanvasGroup = padCanvas.GetComponent<CanvasGroup>();//パッドの親要素をとる


            GameObject p = Resources.Load("Prefab/player") as GameObject;
            player = Instantiate(p, playerStartPos, Quaternion.identity);//プレイヤーのインスタンス
            pleventManager.Register(player);//プレイヤーのtransformにイベントを入れている

            playerCtr = player.GetComponent<PlayerController>();
            playerCtr.Init();//動いているbool型を折る
            playerCtr.InitMove(playerStartPos, playerPoints.position);

            playerCtr.PlayerEvent = pleventManager;
            playerCtr.setHPManager(pleventManager.HPManager);
            playerCtr.setRoomManager(this);
        }
        else
        {
            player.transform.position = playerStartPos;
            playerCtr.InitMove(playerStartPos, playerPoints.position);
        }
        // Set to true while the room loads; FadeOutPanel and StartFadeOut set it back to false
        // once the fade-in has finished.
        playerCtr.SetGameOverFlag(true);


        //通常部屋だったら
        if (roomData[0][1] == "Room")//今操作している部屋の中身がRoomかどうか
        {
            //それぞれリスト作る（棺桶、ウェーブ（点の開始と終わり、スポーンする敵））
            coffinDictionary = new Dictionary<string, string>();
            listManager.CoffinParse(roomData,ref coffinDictionary);

            waveList = new List<WaveStruct[]>();
            listManager.WaveParse(roomData,ref waveList);

            //部屋の障害物を生成する
            RoomObjCreate();

            appearance.setEnemyDic(enemyDictionary);//教師データは先にアタッチ
            appearance.Search(Spawner);
            appearance.setRoomManager(this);

            // Assumes the room lists at least one wave. The first wave is spawned here and the
            // rest by nextWave; with three waves the counter reads "1/3" after this.
            appearance.WaveCreate(waveList[waveCount]);
            appearance.CoffinCreate(coffinDictionary);

            waveCount++;

            Num[0].text = returnRoomNum();
            Num[1].text = returnWaveNum();

            //音楽を流す
            roomBGM.Play();
        }
        //ボスの部屋だったら
        else if (roomData[0][1] == "Boss")
        {
            // Boss rooms have no wave counter, and waveList is null here, so nextWave does
            // nothing.
            waveImage.gameObject.SetActive(false);

            //ボスの場合は障害物を削除しておく
            StageDataDelete(System.IO.Path.GetFileName(beforeobstacleName));
            // Forgotten, so the next plain room builds its obstacles again.
            beforeobstacleName = "Null";

            roomBGM.Stop();

            // In boss rows, cell 2 names the boss prefab and cell 4 its coffin prefab instead of
            // obstacles.
            GameObject bossCoffinPrefab = Resources.Load(roomData[4][1]) as GameObject;//棺桶プレハブのロード部分

            GameObject bossPrefab = Resources.Load(roomData[2][1]) as GameObject;//ボスのロード部分

            // Created at the scene root even when the boss prefab does not load.
            GameObject EnemyRoot = new GameObject("EnemyRootObject");//敵の親要素を生成

            if (bossPrefab != null)
            {
                // Placed at the BossStartPoint found by Search; the coffin becomes a child of the
                // boss, so it moves with it.
                boss = Instantiate(bossPrefab, bossStartPoint.position, Quaternion.identity, this.transform);
                coffinPoint = Instantiate(bossCoffinPrefab, boss.transform);//棺桶ボスの場所に生成

                Boss bos = boss.GetComponent<Boss>();

                bos.SetEnemyRoot(EnemyRoot);//ボスが生成する敵は親要素（EnemyRoot）の子に生成する

                bos.setRoomManager(this);

                // The spawner's direct children serve as the boss's move points.
                bos.MovePoint = BossMovePointSearch(Spawner);
                appearance.HPBaseActive();
                appearance.setEnemyDic(enemyDictionary);//教師データのアタッチ
                bos.setAppear(appearance);

                bos.PointSearch(coffinPoint);
                bos.SetStatus(roomData);

                roomBGM.clip = bossBGM;
                
                roomBGM.Play();
                Num[0].text = returnRoomNum();
            }
        }
    }

    /// <summary>
    /// 前の部屋の敵を消すメソッド
    /// </summary>
    public void EnemyDelete()
    {
        // FindGameObjectsWithTag returns only active objects. An enemy whose GetLastFlag is set is
        // not destroyed; it gets GameOverMethod instead.
        GameObject[] destroyObj = GameObject.FindGameObjectsWithTag("Enemy");//部屋に残っている「Enemyタグ」がついているもの
        foreach(GameObject obj in destroyObj)
        {
            Enemy enem = obj.GetComponent<Enemy>();//敵のコンポーネント
            if(!(enem.GetLastFlag)){
                Destroy(obj);//部屋から敵を削除
            }else
            {
                enem.GameOverMethod();
            }
        }
    }

    /// <summary>
    /// 前の部屋のボスを消すメソッド
    /// </summary>
    public void BossDelete()
    {

        GameObject[] destroyObj = GameObject.FindGameObjectsWithTag("Boss");//部屋に残っている「Bossタグ」がついているもの
        foreach (GameObject obj in destroyObj)
        {
            Boss enem = obj.GetComponent<Boss>();//ボスのコンポーネント
            if(!(enem.GetLastFlag))
            {
                Destroy(obj);//部屋からボスを削除
            }else
            {
                enem.GameOverMethod();
            }

        }

    }

    string returnRoomNum()
    {
        // Example with three stage entries: during the first RoomInstantiate the stage number is
        // still 0, so this reads "1/3". The number is advanced only after each room is built.
        return (NextStageSingleton.GetInstance().getCurrentStageNum() + 1)+ "/"+NextStageSingleton.GetInstance()
                    .stageAll.Length.ToString();
    }

    string returnWaveNum()
    {
        return waveCount.ToString() + "/" + waveList.Count.ToString();
    }

    public void DataClear()
    {
        roomData.Clear();
        waveCount = 0;
        EnemyDelete();
        BossDelete();
        NextStageSingleton.GetInstance().ResetCurrentStageNum();
    }

    /// <summary>
    /// 名前が一致するオブジェクトを削除する
    /// </summary>
    /// <param name="name"></param>
    private void StageDataDelete(string name)
    {
        // Destroy is deferred to the end of the frame, so removing children inside this loop does
        // not disturb it; every direct child with the matching name is removed.
        foreach (Transform child in this.gameObject.transform)//子オブジェクトを削除するため
        {
            if (child.name == name)//部屋と障害物を消したいので
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// 次の部屋に行くのでそのためにFadePanelを呼ぶ 
    /// </summary>
    public void Clear()
    {
        this.StartCoroutine(FadePanel());
    }

    public void nextWave()
    {
        // waveList is null during a room change and in boss rooms, and the count check stops the
        // calls once every wave has started.
        if((waveList != null) &&( waveCount < waveList.Count))
        {
            StartCoroutine(WaveWaitRoutine());
        }
    }

    IEnumerator WaveWaitRoutine()
    {
        // Two-second pause before the next wave; waveCount is read after the wait.
        yield return new WaitForSeconds(2f);

        appearance.WaveCreate(waveList[waveCount]);

        waveCount++;

        Num[1].text = returnWaveNum();
    }

    /// <summary>
    /// 障害物にコンポーネントをアタッチする関数
    /// タグを「Obstacle」にしているためnavmapのbakeで消せる
    /// </summary>
    private void ObstacleAttach(GameObject roomobj)
    {
        foreach (Transform child in roomobj.transform)
        {
            child.tag = "Obstacle";//obstacleタグを付けといた方がnavmeshとかで扱いやすい
            // Carving cuts each obstacle out of the NavMesh so that agents route around it; only
            // direct children of the obstacle prefab get this.
            NavMeshObstacle nm = child.gameObject.AddComponent<NavMeshObstacle>();
            nm.size = new Vector3(1f, 1f, 1f);
            nm.carving = true;


        }

    }

    /// <summary>
    /// 生成した部屋の子でゴールポイント揃えてたやつ
    /// </summary>
    /// <param name="room"></param>
    void Search(GameObject room)
    {
        // Checks only direct children of the room, matching them by exact name. A GoalPoint
        // component that is given this manager is added to the goal, and a DoorScript is added to
        // the door.
        foreach (Transform child in room.transform)
        {
            if (child.name == "PlayerStartPoint")//プレイヤーの座標
            {
                playerPoints = child;
            }

            if (child.name == "GoalPoint")//ゴールポイントを見る
            {
                goal = child.gameObject;
                GoalPoint point = goal.AddComponent<GoalPoint>();
                point.roomManager = this;
            }
            if(child.name == "BossStartPoint")//ボスの部屋にした時にボスの馬車を的な？
            {
                bossStartPoint = child;
            }
            if (child.name == "Door")//ドアのコンポーネントがほしいから
            {
                doorScript = child.gameObject.AddComponent<DoorScript>();
            }
        }
    }

    //ボスのポイントをリスト化にした
    List<Transform> BossMovePointSearch(GameObject point)
    {
        List<Transform> wkpoint = new List<Transform>();

        foreach(Transform child in point.transform)
        {
            wkpoint.Add(child);
        }

        return wkpoint;
    }

    //カメラの座標を少しずらした
    public void ChangeCameraPos()
    {
        Vector3 nowpos = Camera.main.transform.position;

        Vector3 chpos = new Vector3(3f, 0f, 1f);

        // Vector3.Slerp clamps t to 1, so a t of 3 places the camera at (3,0,1) in a single call.
        Camera.main.transform.position = Vector3.Slerp(nowpos, chpos, 3);
    }

    /// <summary>
    /// 部屋移動の為にフェードアウトさせて、次の部屋あったらフェードイン、なかったらゲームクリア画面へ
    /// </summary>
    /// <returns></returns>
    public IEnumerator FadePanel()
    {
        // Input is shut off before anything is torn down: the EventSystem, the left stick and
        // raycasts on the pad all stop until FadeOutPanel restores them.
        timeManager.TimePause();

        roomChangeSE.volume = PlayerPrefs.GetFloat("SE");
        roomChangeSE.Play();

        touchEvent.enabled = false;


        playerCtr.AnimInit();
        playerCtr.setFadingFlag(true);

        leftTouch.LeftTouchCancel();

        padCanvasGroup.blocksRaycasts = false;

        waveList = null;

        roomData.Clear();
        //フェードアウト始める
        roomChangePanel.Play("FadeAnimation");

        // Animator.Play takes effect on the next update, so one frame passes before
        // WaitForAnimation captures the fade state.
        yield return null;

        yield return new WaitForAnimation(roomChangePanel);
        //フェードアウト終わり


        if (NextStageSingleton.GetInstance().getCurrentStageNum() < NextStageSingleton.GetInstance().stageAll.Length)
        {
            // Example with three entries: after the second room (counter 2) this loads
            // stageAll[2]. After the third room the counter is 3, which is not below 3, so the
            // result scene loads instead.
            waveCount = 0;
            //部屋表示する
            RoomDataListCreate(NextStageSingleton.GetInstance().stageAll[NextStageSingleton.GetInstance().getCurrentStageNum()]);
            RoomInstantiate();
            NextStageSingleton.GetInstance().toAddNowStageNum();

        }
        else
        {
            waveCount = 0;
            NextStageSingleton.GetInstance().ResetCurrentStageNum();
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ResultScene",1);
            //クリア表示する
        }
        // Runs after both branches, so the fade-in also plays over the switch to the result scene.
        StartCoroutine(FadeOutPanel());
    }

    /// <summary>
    /// フェーズインのメソッド
    /// </summary>
    /// <returns></returns>
    IEnumerator FadeOutPanel()
    {
        roomChangePanel.Play("FadeOutAnimation");
        yield return null;

        yield return new WaitForAnimation(roomChangePanel);
        // The timer resumes only after the fade-in animation ends, so fade time is not counted.
        timeManager.TimeStart();
        padCanvasGroup.blocksRaycasts = true;

        touchEvent.enabled = true;

        playerCtr.SetGameOverFlag(false);
    } 
	
	//最初にフェードアウトする用
	public IEnumerator StartFadeOut()
	{
		// Builds the first room before the fade-in, so StageDataManager must have loaded its room
		// data first.
		RoomInstantiate();
		roomChangePanel.Play("FadeOutAnimation");
		yield return null;
		
		yield return new WaitForAnimation(roomChangePanel);
        //プレイヤーが最初に動いているbool値を折る
        playerCtr.SetGameOverFlag(false);
        // Reset zeroes the stopwatch and starts it, so play time counts from the end of the
        // opening fade.
        timeManager.Reset();
	}
}
