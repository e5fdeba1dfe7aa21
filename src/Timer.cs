/*
 * Three seconds after Start, fades to TitleScene if a registerID is saved, otherwise to
 * RegistScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class Timer : MonoBehaviour {

	private Stopwatch sw;

	[SerializeField]
	AllSceneFade fadeManager;

	void Start () {
		//秒
		Invoke("nextTitle",3);
	}

	void nextTitle(){
    // Only the key's presence is checked, not its value.
    if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadID("registerID")){
  		fadeManager.FadeMethod("TitleScene");
    }else{
      fadeManager.FadeMethod("RegistScene");
    }
	}
	//実行中
	void Update () {

	}
}
