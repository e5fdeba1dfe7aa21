/*
 * Runs the end-of-stage result screen and reports to a ranking server. A caller starts wait as a
 * coroutine. It pauses the stopwatch, waits five seconds, shows the result canvases and fills the
 * time, score and rank texts. It then starts getname, which posts the player id to fetch a name
 * and, after a clear, chains into NetworkCommunication to post stage, id, name and score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CalcResultManager : MonoBehaviour
{
    [SerializeField]
    private StageDataManager stageManager;
    [SerializeField]private StopWatch timer;
    [SerializeField]private KoukokuScript koukoku;
    [SerializeField]
    private Canvas resultCanvas;
    [SerializeField]
    private Canvas resultBackCanvas;
    private string url = "https://api.ranking-server.example/ranking/get_name.php";
    private string inserturl = "https://api.ranking-server.example/ranking/insert_ranking.php";
    [SerializeField]
    private Text[] rankData = new Text[3];
    
    public IEnumerator wait(PlayerController playerCtr, bool clearFlag) {
        timer.TimePause();
        
        yield return new WaitForSeconds(5.0f);
        koukoku.SomeAction();
        resultCanvas.gameObject.SetActive(true);
        resultBackCanvas.gameObject.SetActive(true);
        rankData[0].text = timer.getTime();
        // CalcScore must run before CalcRank because it writes the time bonus back into
        // playerCtr.Score, and the rank is worked out from that score.
        rankData[1].text = CalcScore(playerCtr);
        rankData[2].text = CalcRank(playerCtr);

        StartCoroutine(getname(playerCtr,clearFlag));
    }

    IEnumerator getname(PlayerController playerCtr,bool clearFlag)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", GamePadPrefs.Instance.getID());

        WWW www = new WWW(url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // When the request fails, name keeps its earlier value, and the insert still sends
            // that value.
            name = www.text;
        }

        if (clearFlag)
        {
            StartCoroutine(NetworkCommunication(playerCtr));
        }
    }

    IEnumerator NetworkCommunication(PlayerController playerCtr) {
        WWWForm form = new WWWForm();
        string lowerStageName = StageNameSingleton.GetInstance().getStageName().ToLower();
        form.AddField("stage", lowerStageName);
        form.AddField("id", GamePadPrefs.Instance.getID());
        form.AddField("name", name);
        form.AddField("score", playerCtr.Score.ToString());

        WWW result = new WWW(inserturl, form);
        // The insert response is never read; the coroutine only waits until the request finishes.
        yield return result;
    }

    private string CalcScore(PlayerController playerCtr) {
        int defaultTime = stageManager.defaultClearTime[StageNameSingleton.GetInstance().getStageNum()];
        int time = timer.Seconds;
        // Example: a default of 120 seconds cleared in 60 gives a bonus of 2, so a score of 500
        // becomes 1000. A clear in 150 seconds gives 0.8, which leaves the score unchanged.
        float timeBonus = (float)defaultTime / (float)time;

        if (timeBonus > 1) {
            playerCtr.Score = (int)(playerCtr.Score * timeBonus);

          return playerCtr.Score.ToString();
        }
        return playerCtr.Score.ToString();
    }

    private string CalcRank(PlayerController playerCtr) {
        float rank = (float)playerCtr.Score / (float)stageManager.defaultScore[StageNameSingleton.GetInstance().getStageNum()];

        // Bands are tested in order and the first match wins. A ratio of 0.6 gives A, 0.3 gives B
        // and 0.15 gives C, while 0.9 matches none and returns S.
        if (rank > 0.4 && rank < 0.8) {
            return "A";
        }
        else if (rank > 0.2 && rank < 0.5) {
            return "B";
        }
        else if (rank > 0.0 && rank < 0.3) {
            return "C";
        }
        else if (rank < 0.1) {
            return "D";
        }

        return "S";
    }
}
