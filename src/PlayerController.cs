/*
 * Runs the player as a state machine: one object per state is created up front, ChangeState zeroes
 * the rigidbody's motion and calls the new state's Init, and Update forwards each frame to the
 * current state's Update. InitMove starts a one-second scripted run between two points that Update
 * interpolates, clearing isFading when it ends. setHP applies damage, updates the HP bar and picks
 * the desperate or death state. Init must run before the first Update, which uses the audio source
 * and the state it sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*Playerの移動を制御するScript*/
public class PlayerController : MonoBehaviour
{
    /*プレイヤーの通常状態以外の状態*/
    PlayerWait wait = new PlayerWait();
    PlayerMove move = new PlayerMove();
    PlayerStance stance = new PlayerStance();
    PlayerAttack attack = new PlayerAttack();
    PlayerDesperate desperate = new PlayerDesperate();
    PlayerDeath death = new PlayerDeath();
    /// <summary>
    /// Starts true; cleared by Update when the InitMove run completes, or through setFadingFlag.
    /// </summary>
    private bool isFading = true;
    public PlayerWait waitState { get { return wait; } }
    public PlayerMove moveState { get { return move; } }
    public PlayerStance stanceState { get { return stance; } }
    public PlayerAttack attackState { get { return attack; } }
    public PlayerDesperate desperateState { get { return desperate; } }
    public PlayerDeath deathState { get { return death; } }
    public bool IsFading { get { return isFading; } }

    public void setFadingFlag(bool flag)
    {
        isFading = flag;
    }

    private BeamScript beam;

    public BeamScript ShotLine { get { return beam; } }

    /*状態遷移用の関数*/
    public void ChangeState(PlayerState state)
    {
        this.state = state;
        // Every state begins from rest, with velocity and spin cleared and the inertia tensor
        // recomputed from the colliders.
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
        rigid.ResetInertiaTensor();
        state.Init(this);
    }
    
    AudioClip stanceSE;

    /// <summary>
    /// The getter loads the stance clip into the shared AudioSource before returning it, so the
    /// caller only has to Play it.
    /// </summary>
    public AudioSource StanceSound
    {
        get
        {
            sound.clip = stanceSE;
            return sound;
        }
    }

    private PlayerEventManager plEventManager;
    public PlayerEventManager PlayerEvent
    {
        set
        {
            plEventManager = value;
        }
    }
    /*状態の取得*/
    private PlayerState state;
    /*弾丸発射座標用の変数*/
    private Shooting shoot;

    /*最大HP*/
    public const int MaxHP = 100;
    /// <summary>
    /// Health runs 0 to MaxHP; the bar fraction below divides by MaxHP.
    /// </summary>
    public Shooting Shot { get { return shoot; } }



    /*体力*/
    private int HP = MaxHP;

    public void changeClearFlag()
    {
        roomManager.GameClearSE.volume = PlayerPrefs.GetFloat("SE");
        roomManager.GameClearSE.Play();
        // Fixed offset passed with the player transform to the room's camera direction.
        Vector3 v = new Vector3(-5f, 4f, -1.5f);
        room.Direction.CameraDirection(transform,v);
    }

    public void NowScore()
    {
        Debug.Log(Score);
    }

    /*アニメーターを格納する変数*/
    private Animator charAnim;

    /*playerの向きを格納する変数*/
    private Vector3 pos;

    /*カンヌキをとったか判定する変数*/
    public bool kagiflag;

    private HPManager hpbar;

    private RoomManager roomManager;

    public PlayerState GetMyState
    {
        get
        {
            return state;
        }
    }
    public int Score
    {
        get;
        set;
    }

    public Animator animator
    {
        get
        {
            return charAnim;
        }
    }

    public RoomManager room
    {
        get
        {
            return roomManager;
        }
    }

    /// <summary>
    /// True for the 2 seconds muteki runs; enemies skip their damage while it is set.
    /// </summary>
    private bool mutekiFlag;
    public bool MutekiFlag { get { return mutekiFlag; } }

    private bool gameoverFlag;
    public bool GameOverFlag { get { return gameoverFlag; } }
    public void SetGameOverFlag(bool flag) { gameoverFlag = flag; }

    public void setRoomManager(RoomManager manager)
    {
        roomManager = manager;
    }

    private Renderer render;
    public Rigidbody Rigid
    {
        get
        {
            return rigid;
        }
    }
    
    public void setHPManager(HPManager hpManager)
    {
        hpbar = hpManager;
    }

    AudioSource sound;
    AudioClip damageSE;
    AudioClip attackSE;

    //　PlayerInitで開始座標・終着座標を指定して行われる移動のための変数を準備

    private Vector3 plusPos;
    private float inittime;
    public void Init()
    {
        beam = GetComponentInChildren<BeamScript>();
        beam.gameObject.SetActive(false);
        rigid = GetComponent<Rigidbody>();
        shoot = GetComponentInChildren<Shooting>();
        ChangeState(wait);
        charAnim = GetComponent<Animator>();
        sound = GetComponent<AudioSource>();
        stanceSE = Resources.Load("Sound/SE/setStanceSE") as AudioClip;
        damageSE = Resources.Load("Sound/SE/playerDamage") as AudioClip;
        attackSE = Resources.Load("Sound/SE/shootingSE") as AudioClip;
    }
    Rigidbody rigid;

    private Vector3 from;
    private Vector3 to;
    private bool MoveComplete;
    public void InitMove(Vector3 from, Vector3 to)
    {
        // Faces the player along +X before the run starts.
        float rotateY = 90;
        transform.rotation = Quaternion.Euler(0, rotateY, 0); 
        ChangeState(wait);
        MoveComplete = false;
        inittime = 0;
        charAnim.SetBool("isRunning",true);
        this.from = from;
        this.to = to;
    }

    void Update()
    {
        // inittime keeps counting after the run ends; only MoveComplete stops the interpolation.
        inittime += Time.deltaTime;
        sound.volume = PlayerPrefs.GetFloat("SE");
        const float time = 1f;
        if (!MoveComplete)
        {
            if (inittime > time)
            {
                transform.position = to;
                charAnim.SetBool("isRunning", false);
                MoveComplete = true;
                isFading = false;
            }
            // Vector3.Lerp clamps t to 0..1, so on the finishing frame the position stays at to;
            // at inittime 0.5 the player is halfway.
            float t = inittime / time;
            transform.position = Vector3.Lerp(from, to, t);
        }
        // Runs every frame, during the scripted run as well.
        state.Update(this);
    }

    public void AnimInit()
    {
        charAnim.SetBool("isRunning",false);
        charAnim.SetBool("toStand", false);
        // Also ends any active move drag through the event manager, which must have been set
        // through PlayerEvent.
        plEventManager.MovePointInit();

    }

    public void DoorOpen()
    {
        roomManager.DoorOpenSE();
        roomManager.Door.DoorOpen();
    }

    /// <summary>
    /// Always true; setHP uses it as the death flag reported back to the attacker.
    /// </summary>
    public bool DeathMessage()
    {
        return true;
    }

    public void AttackSE()
    {
        sound.PlayOneShot(attackSE);
    }

    public void DamageSE()
    {
        sound.PlayOneShot(damageSE);
    }

    public void OnDrag()
    {
     
        // The run animation starts only from the wait state.
        if (state == wait)
        {
            charAnim.SetBool("isRunning", true);
        }
    }

    public void EndDrag()
    {
        charAnim.SetBool("isRunning", false);
    }

    public void Stance()
    {
        charAnim.SetBool("toStand", true);
    }

    public void endStance()
    {
        charAnim.SetBool("toStand", false);
    }

    public IEnumerator muteki()
    {
        // Moves the object to layer 10 for the 2 seconds, then to layer 0.
        gameObject.layer = 10;
        mutekiFlag = true;
        yield return new WaitForSeconds(2f);
        mutekiFlag = false;
        gameObject.layer = 0;
    }

    public void setHP(int damage,ref bool flag)
    {
        // Damage is ignored once game over is set, so a dead player cannot die twice.
        if (gameoverFlag) { return; }
        rigid.velocity = Vector3.zero;
        plEventManager.MovePointInit();
        HP -= damage;
        // With HP 100 and 30 damage, HP becomes 70 and the bar shows 0.7.
        float hp = HP / (float)MaxHP;
        if (HP <= 0)
        {
            gameoverFlag = true;
            hpbar.Damage(0f);
            // flag is written only on death; otherwise the caller's value is left as passed in.
            flag = DeathMessage();
            ChangeState(death);
        }
        else
        {
            hpbar.Damage(hp);
            ChangeState(desperate);
        }
    }
}
