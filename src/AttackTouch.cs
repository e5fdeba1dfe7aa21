/*
 * Shows the attack stick base where a finger lands and records that finger in TouchManager as the
 * right pointer. Only that same finger can release it, which hides the base and ends the knob's
 * drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AttackTouch : MonoBehaviour {

    [SerializeField] AttackPoint point;
    /// <summary>
    /// int.MaxValue means no finger owns the stick, so a second finger is ignored until the first
    /// lifts.
    /// </summary>
    int nowDragID = int.MaxValue;

    //アクティブを呼ぶ
    public void OnPointerDown(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;

        if (nowDragID == int.MaxValue || nowDragID == data.pointerId)
        {
            nowDragID = data.pointerId;
            SingletonMonoBehaviour<TouchManager>.Instance.setRightPointerID(nowDragID);
            this.gameObject.SetActive(true);
            this.transform.position = data.position;

            SingletonMonoBehaviour<TouchManager>.Instance.setRightBasePos(this.transform.position);

        }

    }

    public void PointerUp(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;

        if (nowDragID == data.pointerId)
        {
            this.gameObject.SetActive(false);
            nowDragID = int.MaxValue;

            point.EndDrag();
        }
    }
}
