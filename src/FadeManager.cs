/*
 * Keeps a fade overlay alive across scenes. LoadLevel starts a coroutine that ramps a full-screen
 * black layer from clear to opaque over the interval, loads the scene, then ramps the layer back
 * to clear. OnGUI draws the layer only while that coroutine runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	Texture2D blackTexture;
	float fadeAlpha;
	bool isFading;

	public new void Awake()
	{
		// 他のフェードが存在していたら自身を破棄する
		if (this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}

		//どこでも読み込めるようにDontDestoroyを指定する
		DontDestroyOnLoad(this.gameObject);

		blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
		blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
		blackTexture.SetPixel(0, 0, Color.white);
		blackTexture.Apply();
	}

	public void OnGUI()
	{
		if (!isFading)
		{
			return;
		}

		// The texture is drawn tinted by GUI.color, so this color alone gives the black and the
		// alpha.
		GUI.color = new Color(0, 0, 0, fadeAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
	}

	public void LoadLevel(string scene, float interval)
	{
		StartCoroutine(TransScene(scene, interval));

	}

	private IEnumerator TransScene(string scene, float interval)
	{
		isFading = true;
		float time = 0;
		while (time <= interval)
		{
			// Example: interval 2 and time 0.5 give alpha 0.25. Time grows by frame delta, so the
			// last value can stop just short of 1.
			fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}

		// The coroutine keeps running after the load because its object survives scene changes.
		SceneManager.LoadScene(scene);

		time = 0;
		while (time <= interval)
		{
			fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		isFading = false;
	}
}
