/*
 * Tracks whether a Player-tagged collider is inside this trigger. Entering sets the flag only for
 * the player, but any exit clears it. WarpSkill reads AttackFlag for its damage check.
 */
using UnityEngine;

public class ColScript : MonoBehaviour
{
    private bool flag;

    public bool AttackFlag { get { return flag; } }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            flag = true;
        }
    }
    void OnTriggerExit(Collider col)
    {
        flag = false;
    }

    public void ChangeActive()
    {
        this.gameObject.SetActive(false);
    }
}
