/*
 * Sends the name in this object's Text to a registration endpoint and blocks UI raycasts while
 * busy. With no network the UI is unblocked at once; otherwise a POST is watched for up to five
 * seconds. On success the reply text becomes the login ID and is saved under registerID, and a
 * fade to TitleScene starts. On timeout or error the UI is unblocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//名前登録スクリプト
public class PHPTest : MonoBehaviour {

	[SerializeField]
	AllSceneFade fade;

	[SerializeField]
	CanvasGroup ui;

	private string url= "https://api.game-server.example/vamp_project/register_user.php" ;
	//登録ボタンがクリックされた時
	public void InsertUser(){
		ui.blocksRaycasts = false;
		Text nameText = GetComponent<Text>();
		switch(Application.internetReachability){
			case NetworkReachability.NotReachable:
				ui.blocksRaycasts = true;
			break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				StartCoroutine(SetUserName(nameText.text));
			break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				StartCoroutine(SetUserName(nameText.text));
			break;
		}
	}
	//サーバに登録する
	IEnumerator SetUserName (string name) {
		//サーバ上でのフォーム作成
		WWWForm form = new WWWForm();
		//フォームに値を格納
		form.AddField ("name", name);
		//サーバにuserName（FORM）を格納
		WWW www = new WWW (url, form);

		yield return StartCoroutine(CheckTimeOut (www, 5.0f));
		www.Dispose();
	}

	//タイムアウト監視
	IEnumerator CheckTimeOut(WWW www, float timeout) {
		float requestTime = Time.time;
		// A timeout leaves through yield break, so the code below only handles finished requests.
		while (false == www.isDone) {
			if (Time.time - requestTime < timeout) {
				ui.blocksRaycasts = false;
				yield return null;
			} else {
				ui.blocksRaycasts = true;
				yield break;
			}
		}
		if (false == string.IsNullOrEmpty(www.error)) {
			ui.blocksRaycasts = true;
		}else{
			fade.FadeMethod("TitleScene");
			LoginDataSingleton.GetInstance().id = www.text;
			SingletonMonoBehaviour<GamePadPrefs>.Instance.saveID("registerID", www.text);

		}
        yield return null;
	}

}
