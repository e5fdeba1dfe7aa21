/*
 * Button helper on an Image. Three methods pass a stage name, next stage name or stage number to
 * the shared StageNameSingleton. Two others switch between a pressed look (80% scale, 40% gray)
 * and the normal look.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeGameScene : MonoBehaviour {

	private Image image;

	private Color color;

	void Start () {
		image = GetComponent<Image> ();
		color = image.color;
	}
		//カーテン使用時
		public void NextFadeScene(string StageName){
			StageNameSingleton.GetInstance().setStageName(StageName);

		}

		public void NextStage(string stagename){
			StageNameSingleton.GetInstance().NextStageName(stagename);
		}

		public void StageNum(int num){
			StageNameSingleton.GetInstance().setStageNum(num);
		}


		//タッチ時に的における演出
		public void changeColor(){
			 image.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			 // Only RGB changes, so the alpha cached in Start is kept; this needs Start to have
			 // run first.
			 color.r = 0.4f;
	     color.g = 0.4f;
			 color.b = 0.4f;
			 image.color = color;
		}


		public void defaultColor(){
			 image.transform.localScale = new Vector3 (1f, 1f, 1f);
			 color.r = 1.0f;
	     color.g = 1.0f;
			 color.b = 1.0f;
			 image.color = color;
		}
}
