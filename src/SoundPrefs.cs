using UnityEngine;

/// <summary>
/// Holds no behaviour; volumes are kept by TitleSound and SoundSliderSettings.
/// </summary>
public class SoundPrefs : MonoBehaviour {
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
}
