/*
 * Runs a regular enemy: it stores stats copied from an EnemyStruct, runs a wait, move, attack,
 * desperate, death and stop state machine, and handles hits. setAppear and then SetStatus must run
 * first, because SetStatus uses the appearance for the weak-point sprite and sets the player,
 * agent, animator and starting state that Update relies on. Every frame, Update refreshes the
 * within-3-units flag and then runs the current state. OnHit either kills the enemy, on a
 * weak-point hit or at zero HP, or switches it to the desperate state.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    //オーブがでるか
    private bool waveKey;

    /// <summary>
    /// 弱点属性
    /// </summary>
    [SerializeField]
    private CapsuleCollider weak;

    // 基本ステータス //

    //はぁとうりょう
    [SerializeField]
    private int HP;
    //速度
    [SerializeField]
    private int Speed;
    //行動継続時間
    private int MoveKeepTime;
    //待機継続時間
    private int WaitKeepTime;
    //攻撃力
    [SerializeField]
    private int Attack;
    //感染度
    [SerializeField]
    private int Score;
    //サイズ
    private float Scale;
    //タイプ　ケルス属性を持っているかどうか
    private string Type;
    //弱点属性
    private string ColliderType;
    //キーを持っているかどうか
    private bool HasKey;

    //自身の状態
    private EnemyState myState;

    //プレイヤー
    private PlayerController player;
    //エネミー用ナビメッシュ
    private UnityEngine.AI.NavMeshAgent agent;
    //アニメーター
    private Animator anim;
    //ナビメッシュオブジェクト
    private UnityEngine.AI.NavMeshObstacle navmeshObstacle;

    // アピアー情報
    private Appear appearance;

    /// <summary>
    /// コライダー
    /// </summary>
    private ColScript colScript;

    //各ステート
    private EnemyWait wait = new EnemyWait();
    private EnemyMove move = new EnemyMove();
    private EnemyAttack attack = new EnemyAttack();
    private EnemyDeath death = new EnemyDeath();
    private EnemyDesperate desperate = new EnemyDesperate();
    private EnemyStop stop = new EnemyStop();

    //プレイヤーとの距離が3以内ならTrue
    private bool withInRangeFlag;

    // ラストアタック判定
    private bool lastAttackFlag;

    //大中小それぞれの弱点属性が当たる確率
    private float SCollision = 0.10f;
    private float MCollision = 0.15f;
    private float LCollision = 0.20f;

    /// <summary>
    /// エネミーの種類（ケルス属性を持っているかどうか）
    /// </summary>
    public string EnemyType { get { return this.Type; } }
    /// <summary>
    /// エネミーがキーを持っているかどうか
    /// </summary>
    public bool hasKey { get { return this.HasKey; } }

    public EnemyStop stateStop { get { return this.stop; } }

    public UnityEngine.AI.NavMeshObstacle NavObs { get { return this.navmeshObstacle; } }
    public Appear Appear { get { return this.appearance; } }
    public ColScript Col { get { return this.colScript; } }

    /// <summary>
    /// True when the player was within 3 units on the last check.
    /// </summary>
    public bool RangeFlag { get { return this.withInRangeFlag; } }

    /// <summary>
    /// とりあえずプレイヤーが場所の３以内にいるかどうか常にチェックしている
    /// </summary>
    public void RangeFlagCheck()
    {
        // Before SetStatus sets the player, the flag keeps its previous value.
        if(Target != null)
        {
            float dis = Vector3.Distance(transform.position, Target.transform.position);
            // The comparison is strict, so a distance of exactly 3.0 counts as out of range.
            if(dis < 3.0f)
            {
                this.withInRangeFlag = true;
            }
            else
            {
                this.withInRangeFlag = false;
            }
        }

    }

    void Start()
    {
        this.navmeshObstacle = GetComponent<UnityEngine.AI.NavMeshObstacle>();
        // The obstacle starts disabled; OnHit disables it again and enables the agent before using
        // the agent.
        navmeshObstacle.enabled = false;
        colScript = GetComponentInChildren<ColScript>();
    }
 
    void Update()
    {
        RangeFlagCheck();
        myState.Update(this);
    }

    public void setAppear(Appear parent,bool check)
    {
        waveKey = check;
        appearance = parent;
    }

    private void SetSpriteImage(string colliderType)
    {
        SpriteRenderer sprite = GetComponentInChildren<SpriteRenderer>();
        // "s", "m" and "l" pick sprite 0, 1 or 2 and weak-point radius 0.10, 0.15 or 0.20. Any
        // other value leaves both unchanged.
        if (colliderType == "s")
        {
            sprite.sprite = appearance.getColliderSprite(0);
            weak.radius = SCollision;
        }
        else if (colliderType == "m")
        {
            sprite.sprite = appearance.getColliderSprite(1);
            weak.radius = MCollision;
        }
        else if (colliderType == "l")
        {
            sprite.sprite = appearance.getColliderSprite(2);
            weak.radius = LCollision;
        }
    }

    /// <summary>
    /// CSVからデータを読み込んで設定する
    /// </summary>
    /// <param name="str"></param>
    public void SetStatus(EnemyStruct str)
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        // The enemy turns toward the player as soon as it spawns.
        transform.LookAt(player.transform.position);
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        agent.acceleration = 20;
        agent.stoppingDistance = 2;
        anim = GetComponent<Animator>();
        HP = str.HP;
        Speed = str.Speed;
        MoveKeepTime = str.MoveKeepTime;
        WaitKeepTime = str.WaitKeepTime;
        Attack = str.Attack;
        Score = str.Score;
        Scale = str.Scale;
        Type = str.Type;
        ColliderType = str.ColliderType;
        SetSpriteImage(ColliderType);
        HasKey = str.HasKey;

        // This multiplies the existing scale, so a prefab scale of 1 and a Scale of 1.5 give 1.5,
        // and a second call would compound it.
        transform.localScale = transform.localScale * Scale;

        changeState(wait);
    }

    /// <summary>
    /// ゲームオーバーフラグを経由してゲームオーバー処理を行う
    /// </summary>
    public void GameOverMethod()
    {
        //ラストアタックなら死んだらカメラに行くよに
        if (this.lastAttackFlag)
        {
            this.appearance.room.GameOverSE.volume = PlayerPrefs.GetFloat("SE");
            this.appearance.room.GameOverSE.Play();
            
            // A Scale above 1 gets a farther camera offset and exactly 1 gets a closer one. Below
            // 1, only the sound plays and the flag resets.
            if(Scale > 1.0f)
            {
                Vector3 camVector = new Vector3(-6.0f, 6.0f, -1.5f);
                this.appearance.room.Direction.CameraDirection(this.transform, camVector);
            }
            else if(Scale == 1.0f)
            {
                Vector3 camVector = new Vector3(-5.0f, 4.0f, -1.5f);
                this.appearance.room.Direction.CameraDirection(this.transform, camVector);
            }
            // 一回通ったから戻しとく
            this.lastAttackFlag = false;
        }
    }
    public void setLastFlag(bool flag)
    {
        this.lastAttackFlag = flag;
    }

    public bool GetLastFlag { get { return this.lastAttackFlag; } }

    public PlayerController Target { get { return this.player; } }

    public int MaxSpeed { get { return this.Speed; } }

    public int KeepTime { get { return this.WaitKeepTime; } }

    public int MoveTime { get { return this.MoveKeepTime; } }

    public EnemyWait stateWait { get { return this.wait; } }
    public EnemyMove stateMove { get { return this.move; } }
    public EnemyAttack stateAttack { get { return this.attack; } }

    public UnityEngine.AI.NavMeshAgent NavMeshAgent
    {
        get { return this.agent; }
    }

    public Animator Animator
    {
        get { return this.anim; }
    }

    public int AttackDamage { get { return Attack; } }
    /// <summary>
    /// スクリプトステートを変更する
    /// </summary>
    /// <param name="state"></param>
    public void changeState(EnemyState state)
    {
        // Unlike Boss.changeState, this switches state without stopping coroutines.
        myState = state;
        myState.Init(this);
    }

    public void OnHit(bool weakHit)
    {
        
        // The agent is re-enabled first because the lines below set isStopped and velocity on it.
        // This happens even for an enemy that is already dead.
        this.navmeshObstacle.enabled = false;
        this.agent.enabled = true;
        // Hits after death do nothing more, so score and the wave count change only once.
        if (HP <= 0)
        {
            return;
        }
        agent.isStopped = true;
        agent.velocity = Vector3.zero;
        
        if (weakHit)
        {
            // A weak-point hit kills regardless of HP; for example, HP 3 goes straight to 0.
            HP = 0;
            weakHitDeath();
            return;
        }
        // A normal hit removes 1 HP: HP 2 becomes 1 and the enemy staggers, while HP 1 becomes 0
        // and it dies.
        HP -= 1;
        if (HP <= 0)
        {
            weakHitDeath();
        }
        else
        {
            anim.SetBool("isRunning", false);
            changeState(desperate);
        }
    } 
    private void weakHitDeath()
    {
        StopCoroutine("WaitAnim");
        Target.Score += Score;
        // Deactivating the ColScript object ends its trigger checks for this enemy.
        colScript.ChangeActive();
        if (waveKey)
        {
            // Only enemies flagged through setAppear reduce the appearance's total.
            appearance.minusTotal();
        }
        changeState(death);
    }
}
