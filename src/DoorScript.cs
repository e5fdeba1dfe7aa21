using UnityEngine;

public class DoorScript : MonoBehaviour
{

    private Animator doorAnim;

    // Start is called before the first frame update
    void Start()
    {
        // The Animator is looked up on this object or a parent; the door methods must not be
        // called before Start.
        doorAnim = GetComponentInParent<Animator>();
    }

    public void DoorOpen() {
        doorAnim.SetBool("door_open", true);
    }

    public void DoorClose() {
        doorAnim.SetBool("door_open", false);
    }
}
