using UnityEngine;

public class GoalPoint : MonoBehaviour
{
    public RoomManager roomManager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision col)
    {
        if(col.transform.tag == "Player")
        {
            PlayerController pl = col.gameObject.GetComponent<PlayerController>();
            // Reaching the goal clears the room only while the key is held, and the key is used
            // up.
            if (pl.kagiflag)
            {
                pl.kagiflag = false;
                roomManager.Clear();
            }
        }
    }
}
