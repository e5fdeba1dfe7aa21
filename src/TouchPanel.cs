/*
 * Hides the panel when the finger pressing it is the right pointer recorded by AttackTouch, and
 * shows it again when that same finger lifts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPanel : MonoBehaviour {

    int HoldID = int.MaxValue;
 

    //パネルが反応したら攻撃タッチを出現させる
    public void ChangePanelActive(BaseEventData eventData)
    {
        PointerEventData pd = eventData as PointerEventData;
        // Relies on AttackTouch.OnPointerDown having already stored this finger's id; any other
        // finger leaves the panel unchanged.
        int RPoint = SingletonMonoBehaviour<TouchManager>.Instance.getRightPointerID();
        if(RPoint == pd.pointerId)
        {

            this.HoldID = RPoint;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 指を離したら攻撃タッチを集約させる
    /// </summary>
    /// <param name="eventData"></param>
    public void PointerUp(BaseEventData eventData)
    {
        PointerEventData pd = eventData as PointerEventData;

        if(HoldID == pd.pointerId)
        {
            this.gameObject.SetActive(true);
            HoldID = int.MaxValue;
        }
    }
}
