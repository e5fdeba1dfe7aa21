/*
 * Connects the UI touch areas to a player: Register finds the EventTrigger entries on the left and
 * right images and adds listeners that call the PlayerController's drag and stance methods. It
 * also keeps the player's AudioSource for the SE slider and gives the player access to the HP bar
 * and the move point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerEventManager : MonoBehaviour {

    [SerializeField] Image leftImage; // タッチ・ドラッグを行う image を Unity エディタから設定する
    [SerializeField] Image rightImage;
    [SerializeField] HPManager hpbar;
    [SerializeField] Slider seSlider;
    AudioSource playerSE;

    [SerializeField] Button mutekibutton;
    [SerializeField] Button mutekikaijo;
    [SerializeField] touchPoint movePoint;

    public HPManager HPManager { get { return hpbar; } }

    // Use this for initialization
    void Start ()
    {
    }

    /// <summary>
    /// PlayerController calls this on damage and in AnimInit to end any move drag.
    /// </summary>
    public void MovePointInit()
    {
        movePoint.EndDrag();
    }

    public void ChangeVolume()
    {
        // Each call replaces the listener of the last call; the slider range of 0 to 10 maps to 0
        // to 1 volume.
        seSlider.onValueChanged.RemoveAllListeners();
        // Needs Register to have run first, since playerSE is assigned there.
        seSlider.onValueChanged.AddListener((value) => {
            playerSE.volume = value / 10;
        });
    }

    // Update is called once per frame
    void Update () {
	}


    /// <summary>
    /// Listeners are only ever added here, so a second call binds each trigger twice; each lambda
    /// captures this player's controller.
    /// </summary>
    public void Register(GameObject player)
    {

        /*イベント関係のデータ取得*/
        PlayerController ctr = player.GetComponent<PlayerController>();
        playerSE = player.GetComponent<AudioSource>();

        BeamScript beam = player.GetComponentInChildren<BeamScript>(); // レーザーのスクリプトの指定

        // Image(UI.img)とImageの情報を入れて、画像のタグに対してEventTriggerを呼び出す
        EventTrigger leftTrigger = leftImage.GetComponent<EventTrigger>();
        EventTrigger rightTrigger = rightImage.GetComponent<EventTrigger>();

        // Every entry with a matching event ID gets a listener; entries of other types are left
        // alone.
        for (int i = 0; i < leftTrigger.triggers.Count; i++)
        {
            if (leftTrigger.triggers[i].eventID == EventTriggerType.Drag)
            {
                leftTrigger.triggers[i].callback.AddListener((eventData) =>
                {
                    ctr.OnDrag();
                });
            }
            // Left image: dragging starts the run animation, and lifting the finger stops it.
            if (leftTrigger.triggers[i].eventID == EventTriggerType.PointerUp)
            {
                leftTrigger.triggers[i].callback.AddListener((eventData) =>
                {
                    ctr.EndDrag();
                });
            }
        }

        for(int i = 0; i < rightTrigger.triggers.Count; i++)
        {
            if (rightTrigger.triggers[i].eventID == EventTriggerType.PointerDown)
            {
                // Pressing the right image ends any run animation before entering stance.
                rightTrigger.triggers[i].callback.AddListener((eventData) =>
                {
                    ctr.EndDrag();
                    ctr.Stance();
                });
            }

            if (rightTrigger.triggers[i].eventID == EventTriggerType.PointerUp)
            {
                rightTrigger.triggers[i].callback.AddListener((eventData) =>
                {
                    ctr.endStance();
                });
            }

            if (rightTrigger.triggers[i].eventID == EventTriggerType.Drag)
            {
                // Drag on the right image gets a listener that does nothing.
                rightTrigger.triggers[i].callback.AddListener((eventData) =>
                {
                });
            }
        }
    }
 }
