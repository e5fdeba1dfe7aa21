/*
 * On Start, posts the saved registerID to a name lookup endpoint. If the reply arrives within five
 * seconds without error, it is written into this object's Text; a timeout or error leaves the text
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//セーブデータからIDを引っ張ってきて基の名前を引っ張ってくる
public class SetUserName : MonoBehaviour{
	private Text ResultText;
	private Text InputText;

	//ネットワーク接続のタイムアウト
	private float timeout = 5.0f;
	//URL
	private string url="https://api.game-server.example/vamp_project/get_name.php";


  private void Start(){
    	//初回
    	StartCoroutine(Post(url));
  }

	//サーバに名前データを要求
	public IEnumerator Post(string url){
		WWWForm form = new WWWForm ();
		form.AddField ("id", SingletonMonoBehaviour<GamePadPrefs>.Instance.getID());
		WWW www= new WWW(url, form);
		yield return StartCoroutine (CheckTimeOut (www, timeout));
		www.Dispose();
	}

	//タイムアウト監視
	IEnumerator CheckTimeOut( WWW www ,float timeout ) {
		float requestTime = Time.time;
		while( false == www.isDone ) {
			if( Time.time - requestTime < timeout ) {
				yield return null;
			} else {
				yield break;
			}
		}
		if( false == string.IsNullOrEmpty( www.error ) ) {

		}else{
			// The Text is looked up only on success, so it is never touched on failure.
			ResultText = this.GetComponent<Text>();
			ResultText.text = www.text;
			yield return null;
		}
	}
}
