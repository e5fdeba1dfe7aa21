/*
 * Links one slider to an AudioSource volume kept in PlayerPrefs: SE if an SE slider is assigned,
 * otherwise BGM. Slider values are twelve times the volume, so a saved 0.5 shows as 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSliderSettings : MonoBehaviour {

  [SerializeField]
  private AudioSource sound;

  [SerializeField]
  private Slider seSlider;

  [SerializeField]
  private Slider BGMSlider;

	void Start () {

		if(seSlider != null){
			sound.volume = PlayerPrefs.GetFloat("SE");
			seSlider.value = PlayerPrefs.GetFloat("SE") *12;
		}
		else if(BGMSlider != null){
			sound.volume = PlayerPrefs.GetFloat("BGM");
			BGMSlider.value = PlayerPrefs.GetFloat("BGM") *12;
		}
	}

	/*スライドバーを動かしたら呼ぶ*/
	public void Changed () {
		//基本的に２と３は同時に呼ばれないので無問題
    //SE
    if(seSlider != null){
    // The listener added by the last call is replaced, so one listener handles each move.
    seSlider.onValueChanged.RemoveAllListeners();
    // Example: slider 9 gives volume 0.75, which is saved under SE and played once as feedback.
    seSlider.onValueChanged.AddListener((value) => {
      //SE
			sound.volume = value /12f;
			PlayerPrefs.SetFloat("SE" , sound.volume);

			sound.Play();
    });
		}
		//BGM
    if(BGMSlider != null){
		BGMSlider.onValueChanged.RemoveAllListeners();
		BGMSlider.onValueChanged.AddListener((value) => {
			sound.volume = value/12f;
			PlayerPrefs.SetFloat("BGM" , sound.volume);
		});
	}
}

void Update () {

	}
}
