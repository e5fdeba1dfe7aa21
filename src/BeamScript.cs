/*
 * Draws a 0.2-wide yellow line from the parent's position, held at height 0.1, along the parent's
 * forward to the first collider within 100 units; CheckFlag shows or hides the beam from the
 * TouchManager flag.
 */
using UnityEngine;

public class BeamScript : MonoBehaviour
{

    LineRenderer laser;
    Transform parent;

    /// <summary>
    /// The ray hits every layer except layer 9.
    /// </summary>
    LayerMask mask = ~(1 << 9);
    [SerializeField] float BeamLength;

        
    // Start is called before the first frame update
    void Start()
    {
        laser = GetComponent<LineRenderer>();

        laser.startWidth = 0.2f;
        laser.endWidth = 0.2f;

        Color c = Color.yellow;

        laser.startColor = c;
        laser.endColor = c;

        parent = this.gameObject.transform.parent;
    }

    public void CheckFlag()
    {
        gameObject.SetActive(SingletonMonoBehaviour<TouchManager>.Instance.getFlag());
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = parent.position;
        pos.y = 0.1f;
        laser.SetPosition(0, pos);

        RaycastHit hit;

        if (Physics.Raycast(pos, parent.forward,out hit,100f,mask))
        {
            laser.SetPosition(1, hit.point);
        }
    }
}
