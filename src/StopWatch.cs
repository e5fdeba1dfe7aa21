using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class StopWatch : MonoBehaviour
{
    Text timeText;
    Stopwatch sw = new Stopwatch();
    // Whether the watch was running when the app went to the background.
    bool runningBeforePause;

    // Use this for initialization
    void Start()
    {
        timeText = GetComponent<Text>();
        // The watch starts stopped; RoomManager starts it through Reset after the first fade-in.
        sw.Stop();
    }

    //秒スコア用
    public int Seconds
    {
        get { return (int)sw.Elapsed.TotalSeconds; }
    }

    public string getTime()
    {
        // TimeSpan text is "hh:mm:ss.fffffff", and chars 3 to 10 give "mm:ss.ff". For example
        // 00:01:23.4567890 becomes "01:23.45", and hours are dropped.
        return sw.Elapsed.ToString().Substring(3, 8);
    }
    /// <summary>
    /// 毎フレーム時間を更新して格納
    /// </summary>
    void Update()
    {
        if (sw.IsRunning)
        {
            timeText.text = sw.Elapsed.ToString().Substring(3,8);
        }  
    }

    public void TimePause()
    {
        sw.Stop();
    }

    public void TimeStart()
    {
        sw.Start();
    }

    /// <summary>
    /// 時間リセット
    /// </summary>
    public void Reset()
    {
        sw.Reset();
        sw.Start();
    }

    /// <summary>
    ///ホームボタンの時めっちゃ時間食うので止める
    /// </summary>
    /// <param name="isPause"></param>
    private void OnApplicationPause(bool isPause)
    {
        // Stops timing while the app is in the background and resumes it on return, only if it
        // was running before.
        if (isPause)
        {
            runningBeforePause = sw.IsRunning;
            sw.Stop();
        }
        else if (runningBeforePause)
        {
            sw.Start();
        }
    }
}
