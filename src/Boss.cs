/*
 * Controls the boss: it stores its stats and effects and runs a state machine of reused wait,
 * move, attack, desperate and death objects. SetStatus fills the stats from parsed data rows and
 * builds the skill list, then Start loads effects, finds the player and enters the wait state.
 * After that, Update hands each frame to the current state. changeState is where every state
 * switch happens: it stops all coroutines on this boss and clears the bat effect before running
 * the new state's Init. OnHit lowers HP, updates the HP display through the appearance object and
 * switches to death at zero.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Boss : MonoBehaviour
{
    //SE用
    private AudioSource audio;
    //HPが０になったときの音
    [SerializeField]
    private AudioClip zeroSound;
    //死ぬまでのライフアップスキルで生成されてように使うペアレント
    //ボスが死んだときに破壊される
    private GameObject enemyRootObject;
    // アピアーの情報
    private Appear appearance;
    /// <summary>
    /// ボスのステートを管理してるやつ
    /// </summary>
    private BossState myState;
    // ステートの管理
    private BossWait wait = new BossWait();
    /// <summary>
    /// The state objects are created once and reused, so their fields, such as timers and the last
    /// move point, keep their values between visits.
    /// </summary>
    private BossMove move = new BossMove();
    private BossAttack attack = new BossAttack();
    private BossDesperate desperate = new BossDesperate();
    private BossDeath death = new BossDeath();
    // スキルの生成
    private SkillFactory factory = new SkillFactory();
    //ゲームオーバーフラグの管理
    //最後とどめの攻撃をしたらカメラの方に行く
    private bool lastAttackFlag;
    //各インスタンス
    //部屋の情報を管理しているやつ
    private RoomManager roomManager;

    /// <summary>
    /// HP and MaxHP come from the same column. MaxHP stays fixed so OnHit can compute the remaining
    /// ratio.
    /// </summary>
    private int HP;
    private int MaxHP;
    private int Speed;
    private float MoveTime;
    private float ChargeTime;
    private int SkillCount;
    private int Score;

    /// <summary>
    /// This count goes up after each finished move and is cleared by the skills. BossWait compares
    /// it with SkillCount to choose between moving and attacking.
    /// </summary>
    private int nowMoveCount;

    private Animator bossAnim;

    private PlayerController player;
    private UnityEngine.AI.NavMeshAgent agent;

    //バットのパーティクル
    private BatSkill bat;

    private List<BaseSkill> skillList;

    //ダメージを食らった時や死んだときのパーティクル
    private GameObject damageEffect;
    private GameObject deathEffect;

    //コフィンが出てきた時のエフェクト
    private ParticleSystem sink;

    private ColScript colScript;

    /// <summary>
    /// エネミーを生成していくための親
    /// </summary>
    /// <param name="root"></param>
    public void SetEnemyRoot(GameObject root)
    {
        this.enemyRootObject = root;
    }
    public GameObject EnemyRoot { get { return this.enemyRootObject; } }

    /// <summary>
    /// ゲームオーバーフラグを経由してゲームオーバー処理を行う
    /// </summary>
    public void GameOverMethod()
    {
        //ラストアタックなら死んだらカメラに行くよに
        if (this.lastAttackFlag)
        {
            // The SE volume is read from PlayerPrefs each time; an unset key gives 0.
            this.roomManager.GameOverSE.volume = PlayerPrefs.GetFloat("SE");
            this.roomManager.GameOverSE.Play();
            // The camera offset is relative to the boss transform passed to CameraDirection.
            Vector3 camVector = new Vector3(-5.0f, 4.0f, -1.5f);
            this.roomManager.Direction.CameraDirection(this.transform, camVector);
            // 一回通ったから戻しとく
            this.lastAttackFlag = false;
        }
    }
    public void setLastAttackFlag(bool flag)
    {
        this.lastAttackFlag = flag;
    }

    public bool GetLastFlag { get { return this.lastAttackFlag; } }

    public RoomManager RoomManager { get { return this.roomManager; } }

    public void setRoomManager(RoomManager roomMana)
    {
        this.roomManager = roomMana;
    }

    public float moveTime { get { return this.MoveTime; } }
    public float chargeTime { get { return this.ChargeTime; } }
    public int skillCount { get { return this.SkillCount; } }
    public int score { get { return this.Score; } }

    public Animator BossAnim { get { return this.bossAnim; } }

    public void setBatAttack(BatSkill bat)
    {
        this.bat = bat;
    }

    public BossWait StateWait { get { return this.wait; } }
    public BossMove StateMove { get { return this.move; } }
    public BossAttack StateAttack { get { return this.attack; } }

    //攻撃するアニメーションを設定するために使用する
    public Animator BossAnimator { get { return this.bossAnim; } }
    //引き算をするのに使用する
    public PlayerController PlayerController { get { return this.player; } }
    //ワープするのに使用する
    public UnityEngine.AI.NavMeshAgent NavMeshAgent { get { return this.agent; } }
    /// <summary>
    /// Set from outside this class; BossMove picks its destinations from these transforms.
    /// </summary>
    public List<Transform> MovePoint { get; set; }

    public int MoveCount { get { return this.nowMoveCount; } }


    public List<BaseSkill> SkillList { get { return this.skillList; } }

    public GameObject DamageEffect { get { return this.damageEffect; } }
    public GameObject DeathEffect { get { return this.deathEffect; } }
    public ParticleSystem SinkEffect { get { return this.sink; } }

    public ColScript Col { get { return this.colScript; } }

    void Start()
    {
        this.audio = GetComponent<AudioSource>();

        this.damageEffect = Resources.Load("Particle/Prefab/blood2") as GameObject;
        this.deathEffect = Resources.Load("Particle/Prefab/death") as GameObject;

        GameObject sinkObject = Resources.Load("Particle/Prefab/sink") as GameObject;
        // The sink effect is instantiated as a child, so it follows the boss.
        GameObject inst = Instantiate(sinkObject, transform);
        this.sink = inst.GetComponentInChildren<ParticleSystem>();

        this.bossAnim = GetComponent<Animator>();
        // A Player-tagged object carrying a PlayerController must exist when Start runs.
        this.player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

        this.agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        this.agent.acceleration = 100.0f;
        // Speed is only set by SetStatus, so SetStatus must run before Start for the agent to get
        // the loaded value.
        this.agent.speed = this.Speed;

        colScript = GetComponentInChildren<ColScript>();

        // changeState calls bat.SkillClear, so a Bat row must have been loaded through SetStatus
        // before this point.
        changeState(this.wait);
    }

    /// <summary>
    /// ボスが瀕死状態になる処理
    /// </summary>
    public void Desperate()
    {
        // A dying boss is not interrupted. Otherwise, the charge animation and sink effect are
        // stopped so that a cut-off attack does not leave them running.
        if(HP > 0)
        {
            SinkEffect.Stop();
            bossAnim.SetBool("charge", false);
            changeState(this.desperate);
        }
    }

    /// <summary>
    /// 体に攻撃が当たったときの処理
    /// </summary>
    public void OnHit()
    {
        // Hits on a boss that is already dying are ignored, so death starts only once.
        if (HP <= 0)
        {
            return;
        }
        // For example, MaxHP 10 and HP going from 10 to 9 sends 0.9 to the appearance display.
        HP--;
        float per = (float)HP / (float)MaxHP;
        appearance.NewHP(per);
        audio.volume = PlayerPrefs.GetFloat("SE");
        audio.Play();
        if (HP <= 0)
        {
            // On the killing hit, the normal hit sound is replaced by zeroSound before death
            // starts.
            audio.Stop();
            audio.clip = zeroSound;
            audio.Play();
            changeState(death);
        }
    }

    void Update()
    {
        myState.Update(this);
    }

    /// <summary>
    /// スキル用ムーブカウント追加
    /// </summary>
    public void MoveCountplus()
    {
        nowMoveCount++;
    }
    /// <summary>
    /// ムーブカウントクリア
    /// </summary>
    public void MoveCountClear()
    {
        nowMoveCount = 0;
    }

    /// <summary>
    /// xmlで読み込んだ情報を登録する
    /// </summary>
    /// <param name="bossData"></param>
    public void SetStatus(List<string[]> bossData)
    {
        // Row 2 holds the boss stats in columns 2 to 7, and column 2 feeds both HP and MaxHP.
        HP = int.Parse(bossData[2][2]);
        MaxHP = int.Parse(bossData[2][2]);
        Speed = int.Parse(bossData[2][3]);
        MoveTime = float.Parse(bossData[2][4], CultureInfo.InvariantCulture);
        ChargeTime = float.Parse(bossData[2][5], CultureInfo.InvariantCulture);
        SkillCount = int.Parse(bossData[2][6]);
        Score = int.Parse(bossData[2][7]);
        // SkillCreate scans every row for skill markers, and it also registers the bat skill that
        // changeState depends on.
        this.skillList = factory.SkillCreate(bossData, this);
    }

    /// <summary>
    /// ボスのステートを切り替える
    /// </summary>
    /// <param name="state"></param>
    public void changeState(BossState state)
    {
        myState = state;
        // This cancels coroutines started on this boss by the previous state or skill, such as
        // WaitAttack or WaitAnim, so they cannot change state later.
        StopAllCoroutines();
        bat.SkillClear();
        // Init runs after the stop, so any coroutine it starts keeps running.
        myState.Init(this);
    }

    public void setAppear(Appear appear)
    {
        if (appear == null)
        {
            // A null appear is only logged; the field is still assigned.
            Debug.Log("NULLL");
        }
        this.appearance = appear;
    }

    public Appear Appearance { get { return this.appearance; } }
    /// <summary>
    /// nullなら一生たどっていく
    /// </summary>
    public void PointSearch(GameObject point)
    {
        appearance.BossPointSearch(point);
    }

}
