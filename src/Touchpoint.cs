/*
 * Knob of the left stick: a drag from the finger stored in TouchManager, or from any finger when
 * none is stored, moves it within myradius. It sends the knob's direction and angle to
 * TouchManager, and EndDrag zeroes the direction and hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//軸玉の部分をタッチするクラス
public class touchPoint : MonoBehaviour
{

    [SerializeField]
    float myradius = 50f;

    //実際に動かす処理
    public void OnDrag(BaseEventData eventData)
    {
        PointerEventData data = eventData as PointerEventData;
        if (SingletonMonoBehaviour<TouchManager>.Instance.getPointerID() != int.MaxValue &&
            SingletonMonoBehaviour<TouchManager>.Instance.getPointerID() != data.pointerId)
        {
            return;//他の入力のときは反応させない
        }

        this.gameObject.SetActive(true);
        Vector3 point = transform.parent.InverseTransformPoint(data.position);//ローカル座標に変換しないといけない


        this.transform.localPosition = point;//ローカル座標にする
        if (this.gameObject.activeSelf)
        {
            //tanθの公式を使って、θが弧度法で出ている
            float radian = Mathf.Atan2(point.normalized.y * myradius, point.normalized.x * myradius);


            // Example with myradius 50: a local point (0,80) is clamped to (0,50), sets the flag
            // and gives an angle of π/2. A point (30,0) is not moved, leaves the flag unchanged,
            // and gives direction (1,0) and angle 0.
            if (point.magnitude > myradius)
            {
                SingletonMonoBehaviour<TouchManager>.Instance.setFlag(true);
                Vector3 resultPos = Vector3.zero;
                resultPos.x = point.normalized.x * myradius;
                resultPos.y = point.normalized.y * myradius;

                this.transform.localPosition = resultPos;

            }

            SingletonMonoBehaviour<TouchManager>.Instance.setLeftNormalizePos(point.normalized);

            SingletonMonoBehaviour<TouchManager>.Instance.setRadian(radian);
        }
    }

    /// <summary>
    /// 押下を解除したら中心の部分のポジションをリセットして、スティック周りを折る
    /// </summary>
    public void EndDrag()
    {
        SingletonMonoBehaviour<TouchManager>.Instance.setLeftNormalizePos(Vector3.zero);

        this.gameObject.SetActive(false);

    }
}
