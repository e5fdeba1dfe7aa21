/*
 * Plays its appearance sound at the saved SE volume, and on touching the Player sets kagiflag,
 * opens the door and removes itself.
 */
using UnityEngine;

public class KagiScript : MonoBehaviour
{
    [SerializeField] private AudioSource keyAppearanceSE;
     void Start()
    {
        keyAppearanceSE.volume = PlayerPrefs.GetFloat("SE");
        keyAppearanceSE.Play();
    }

    private void OnCollisionEnter(Collision col)
    {
        if(col.transform.tag == "Player")
        {
            PlayerController pl = col.gameObject.GetComponent<PlayerController>();
            pl.kagiflag = true;
            pl.DoorOpen();
            Destroy(gameObject);
        }
    }
}
