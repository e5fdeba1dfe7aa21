/*
 * insert posts a fixed ranking row (stage1, id 5, name test5, score 3000, empty time) to the
 * ranking insert endpoint and logs the reply text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class insertbutton : MonoBehaviour {
	private string inserturl="https://api.game-server.example/vamp_project/insert_ranking.php";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	//挿入関数
	public void insert(){
		StartCoroutine(Network());
	}
	//挿入用
	private IEnumerator Network(){
			WWWForm form = new WWWForm();
			form.AddField("stage","stage1");
			form.AddField("id","5");
			form.AddField("name","test5");
			form.AddField("score","3000");
			form.AddField("time", "");
			WWW result = new WWW (inserturl, form);
			// Yielding the WWW waits until the request finishes, with no timeout, before the reply
			// is logged.
			yield return result;
			Debug.Log(result.text);
	}
}
