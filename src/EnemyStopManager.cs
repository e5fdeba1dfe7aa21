using UnityEngine;

/// <summary>
/// Holds no state and does nothing each frame.
/// </summary>
public class EnemyStopManager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
