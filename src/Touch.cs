/*
 * Base of the left movement stick: a finger press claims that finger in TouchManager. The base
 * then appears where touched (pad setting 2) or sits at its local origin (setting 1). Releasing
 * that finger, or calling LeftTouchCancel, frees it and resets the knob through
 * touchPoint.EndDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class touch : MonoBehaviour {

    [SerializeField]touchPoint point;
    Vector3 defaultPos;
    /// <summary>
    /// Finger that owns the stick; int.MaxValue means free, so a second finger is ignored until the
    /// first lifts.
    /// </summary>
    int DragCounter = int.MaxValue;

    private void Start()
    {
        if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 2)
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 押した時のアクションは画像の座標をタッチした場所に持ってくる処理
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;

        if (DragCounter == int.MaxValue || DragCounter == data.pointerId)
        {

            DragCounter = data.pointerId;
            // Stored for every pad setting before the branch; touchPoint reads this id to ignore
            // drags from other fingers.
            SingletonMonoBehaviour<TouchManager>.Instance.setPointerID(DragCounter);
            if (SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 2)
            {
                this.gameObject.SetActive(true);//表示させとく
                this.transform.position = data.position;//タッチされた場所の座標に画像を映す

                SingletonMonoBehaviour<TouchManager>.Instance.setLeftBasePos(data.position);
            }else if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 1)
            {
                this.gameObject.SetActive(true);//表示させとく
                RectTransform rect = this.transform.GetComponent<RectTransform>();//RectTransformで座標を計算
                //画面の左下に固定
                rect.localPosition = Vector3.zero;

                SingletonMonoBehaviour<TouchManager>.Instance.setLeftBasePos(Vector3.zero);
            }




        }
    }

    /// <summary>
    /// ゲームを立ち上げた時にトグルがスライドならUIを折る(アクティブを折る)
    /// </summary>
    public void SetActiveBase()
    {
        if (SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 2)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 指がリリースされたときスティック位置とスティック背景を集約させる
    /// </summary>
    /// <param name="eventData"></param>
    public void PointerUp(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;

        if (DragCounter == data.pointerId)
        {
            // Only the floating setting hides the base on release; the fixed stick in setting 1
            // stays visible.
            if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 2)
            {
                this.gameObject.SetActive(false);
            }

            DragCounter = int.MaxValue;
            point.EndDrag();
        }
    }

    //タッチ画面の強制集約
    public void LeftTouchCancel()
    {
        // Hides the base whatever the pad setting, unlike PointerUp; RoomManager calls this when a
        // room change starts to drop any stick being held.
        this.gameObject.SetActive(false);
        DragCounter = int.MaxValue;
        point.EndDrag();
    }
}
