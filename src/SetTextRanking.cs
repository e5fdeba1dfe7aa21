/*
 * Fills a five-row ranking board and a high-score label for the current stage. NameCoroutine posts
 * the lowercased stage name to the ranking endpoint, resets every row to "--", and parses the
 * reply as lines of name and score separated by commas. Then the stage and the saved ID are posted
 * to the high-score endpoint. For each request, CheckTimeOut waits up to three seconds and sets
 * the high-score label from the reply, or to "--" on timeout or empty text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System.IO;
using System.Collections.Generic;

//RankingPrefabにアタッチする
public class SetTextRanking : MonoBehaviour {
	//インスペクタでセットする
	//各ユーザー名を表示するテキスト
	[SerializeField]
	private Text highscore;

	private string url = "https://api.game-server.example/vamp_project/get_ranking.php";

	private string highscoreurl = "https://api.game-server.example/vamp_project/get_highscore.php";

	//各ユーザー名を表示するテキスト
	[SerializeField]
	private Text[] username = new Text[5];

	//各スコアを表示するテキスト
	[SerializeField]
	private Text[] score = new Text[5];

	//ネットワーク接続のタイムアウト
	private float timeout = 3.0f;

	//ボタンを押すと最初に呼ばれる関数
	public void NameCoroutine(){
		StartCoroutine(GetRanking());
	}

	IEnumerator HighScore () {
		WWWForm form = new WWWForm ();
		string lower = StageNameSingleton.GetInstance().getStageName().ToLower();
		form.AddField ("stage", lower);
		form.AddField ("id", SingletonMonoBehaviour<GamePadPrefs>.Instance.getID());
		WWW www = new WWW (highscoreurl, form);
		yield return StartCoroutine (CheckTimeOut (www, timeout));
		www.Dispose();
	}

	//csvを取り込む
	IEnumerator GetRanking () {
		List<string[]> csvData = new List<string[]>();
		WWWForm form = new WWWForm ();
		string lower = StageNameSingleton.GetInstance().getStageName().ToLower();
		form.AddField ("stage", lower);
		WWW result = new WWW (url, form);
		yield return StartCoroutine (CheckTimeOut (result, timeout));
		//ランキングがとってこれなかったときのエラー
		for(int i=0;i<score.Length;i++){
			username[i].text = "--";
			score[i].text = "--";
		}
		if (false == string.IsNullOrEmpty(result.error)) {
			 Debug.Log(result.error);
		}
		// isDone stays false after a timeout, so parsing is skipped and the "--" rows remain.
		if (result.isDone) {
			StringReader reader = new StringReader(result.text);
			while (reader.Peek() > -1) {
				string line = reader.ReadLine();
				//",区切り"
				csvData.Add(line.Split(','));
			}

			// Line i fills row i, column 0 as name and column 1 as score; e.g. "abc,300" puts
			// "abc" and "300" in the first row.
			for(int i=0;i<csvData.Count;i++){
				username[i].text = csvData[i][0];
				score[i].text = csvData[i][1];
			}
		}

		result.Dispose();
		//Mysqlから受け取る
		StartCoroutine(HighScore());
	}

	//タイムアウト監視(キャッシュ)
	IEnumerator CheckTimeOut(WWW www, float timeout) {
		//WWWの開始時間を記録
		float requestTime = Time.time;
		//通信がエラーor未完了の時、ここから抜けない
		while (false == www.isDone) {
			//WWWがタイムアウトかどうか
			if (Time.time - requestTime < timeout) {
				yield return null;
			} else {
				highscore.text = "--";
				yield break;
			}
		}
		if(string.IsNullOrEmpty(www.text)){
				highscore.text = "--";
		}else{
				highscore.text = www.text;
		}
    yield return null;
	}

}
