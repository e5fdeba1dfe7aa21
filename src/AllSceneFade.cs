/*
 * Plays a fade-out animation on the attached Animator, waits for it to finish, then loads the
 * requested scene and clears the room data when a RoomManager is assigned. Start must have run
 * before FadeMethod so the Animator is cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AllSceneFade : MonoBehaviour {
    Animator anim;

    [SerializeField]
    RoomManager room;

    // Use this for initialization
    void Start () {
        // アニメーターの取得
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void FadeMethod(string sceneName)
    {
        StartCoroutine(Fade(sceneName));
    }

    IEnumerator Fade(string sceneName)
    {
        // Restores normal time scale before fading, in case the game was slowed or paused.
        Time.timeScale = 1;
        // フェードアウトする
        anim.Play("FadeAnimation");
        yield return null;

        // アニメーション終了まで待つ
        yield return new WaitForAnimation(anim);

        // 指定シーンに画面遷移
        SceneManager.LoadScene(sceneName);

        if(room != null)
        {
            room.DataClear();
        }
    }

    IEnumerator DefaultFade()
    {
        // フェードアウトする
        anim.Play("FadeAnimation");
        yield return null;

        // アニメーション終了まで待つ
        yield return new WaitForAnimation(anim);

        room.DataClear();
    }
}
