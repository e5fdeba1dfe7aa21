using UnityEngine;

public class SoundManager : MonoBehaviour {
  private AudioSource sound;

  // Use this for initialization
  void Start () {
    sound = GetComponent<AudioSource>();
  }

  // Update is called once per frame
  void Update () {

  }
  /// <summary>
  /// PlayOneShot lets fast presses overlap rather than restart the clip.
  /// </summary>
  public void PlayOneSound(){
    sound.PlayOneShot(sound.clip);
  }
}
