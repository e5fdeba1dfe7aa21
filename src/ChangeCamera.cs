/*
 * Runs a delayed camera move: three seconds after CameraDirection, the pad and result canvases are
 * hidden and the main camera moves over one second to the target's position plus an offset. Touch
 * events are turned back on when it arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class ChangeCamera : MonoBehaviour
{
		[SerializeField]
		private Canvas pad;

		[SerializeField]
		private EventSystem touchEvent;

		[SerializeField]
		private Canvas WinnerOrLusing;

	//シーンに飛ばしてほしいオブジェクトは決めて
	public void CameraDirection (Transform end, Vector3 plusPos) {
		//大抵これを
		StartCoroutine(WaitDirection(end,plusPos));
	}

	IEnumerator WaitDirection(Transform end,Vector3 plusPos){
		yield return new WaitForSeconds (3f);
		WinnerOrLusing.gameObject.SetActive(false);
		pad.gameObject.SetActive(false);
		StartCoroutine(changeDirection(end,plusPos));
	}

	IEnumerator changeDirection (Transform end , Vector3 plusPos) {

				float journeyTime = 1.0f;
				float startTime = Time.time;
				Vector3 endPos = end.position + plusPos;
				Vector3 startPos = Camera.main.transform.position;


				float finishAngle = -90;
				// Rotations are set once before the loop, so only position is interpolated: the
				// target faces yaw -90 and the camera gets pitch 20, yaw 90.
				end.rotation = Quaternion.Euler( 0,finishAngle,0);
				Camera.main.transform.rotation = Quaternion.Euler(20,90,0);



				while (true) {

						//1秒間かけて完了する
						float fracComplete = Mathf.Clamp01 ((Time.time - startTime) / journeyTime);
						// Slerp treats both positions as vectors from the world origin, so the
						// path curves rather than running straight.
						Camera.main.transform.position = Vector3.Slerp (startPos, endPos, fracComplete);

						//1秒経てばスライド終了
						if ( fracComplete >= 1.0f ) {
								touchEvent.enabled = true;
								yield break;
						}
						yield return null;
				}
		}
}
