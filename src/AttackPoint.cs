/*
 * Moves the attack stick knob under the finger that AttackTouch registered as the right pointer.
 * It keeps the knob inside a circle of radius myradius around its parent and sends the drag angle
 * to TouchManager. EndDrag hides the knob and clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AttackPoint : MonoBehaviour {

    [SerializeField]
    float myradius;

    public void OnDrag(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;
        SingletonMonoBehaviour<TouchManager>.Instance.setFlag(true);//トリガーを引いておく
        //UIを操作した時に攻撃攻撃していた場合
        if (SingletonMonoBehaviour<TouchManager>.Instance.getRightPointerID() != data.pointerId)
        {
            return;//攻撃ボタンeventが別に操作されていたら
        }

        this.gameObject.SetActive(true);

        Vector3 point = transform.parent.InverseTransformPoint(data.position);
        this.transform.localPosition = point;
        //プレイヤー操作されているポジション（どの方向に向かっているのか）をここで計算
        float radian = Mathf.Atan2(point.normalized.y * myradius, point.normalized.x * myradius);

        // Example with myradius 25: a local point (30,40) has length 50, so the knob is pulled
        // back to (15,20), and the angle stays atan2(20,15), about 0.93 radians.
        if (point.magnitude > myradius)
        {
           
            Vector3 resultPos = Vector3.zero;
            resultPos.x = point.normalized.x * myradius;
            resultPos.y = point.normalized.y * myradius;
            this.transform.localPosition = resultPos;

          
        }

        SingletonMonoBehaviour<TouchManager>.Instance.setRadian(radian);
    }

    public void EndDrag() {
        this.gameObject.SetActive(false);
        SingletonMonoBehaviour<TouchManager>.Instance.setFlag(false);
    }
}
