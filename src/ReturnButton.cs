/*
 * Button helper: it grays this Image to 40% for a press, restores full brightness, and starts a
 * two-second fade to TitleScene through FadeManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnButton : MonoBehaviour {

	public void changeColor(){
		Image image = GetComponent<Image>();
		Color color = image.color;
		color.r = 0.4f;
		color.g = 0.4f;
		color.b = 0.4f;
		image.color = color;
	}


	public void defaultColor(){

		Image image = GetComponent<Image>();
		Color color = image.color;
    color.r = 1.0f;
	  color.g = 1.0f;
		color.b = 1.0f;
		image.color = color;
	}

	public void NextFadeScene(){
		FadeManager.Instance.LoadLevel("TitleScene" , 2.0f);
	}
}
