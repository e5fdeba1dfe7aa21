/*
 * Applies the saved BGM and SE volumes to the title sources; on the first run it saves 1.0 for
 * both instead.
 */
using UnityEngine;

public class TitleSound : MonoBehaviour {
	[SerializeField]
	private AudioSource titleBGM;

	[SerializeField]
	private AudioSource clickSE;

	[SerializeField]
	private AudioSource shotSE;

	// Use this for initialization
	void Start () {
		// SE is taken to exist when BGM does; on the first run the sources keep their inspector
		// volumes.
		if(PlayerPrefs.HasKey("BGM")){
			titleBGM.volume = PlayerPrefs.GetFloat("BGM");
			shotSE.volume = clickSE.volume = PlayerPrefs.GetFloat("SE");
		}
		else {
			PlayerPrefs.SetFloat("BGM" , 1.0f);
			PlayerPrefs.SetFloat("SE" , 1.0f);
		}



	}

	// Update is called once per frame
	void Update () {

	}
}
