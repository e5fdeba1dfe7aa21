using UnityEngine;

public class FixedSelect : MonoBehaviour
{
    // Start is called before the first frame update
    public FixedSelect()
    {

    }
    void Start()
    {
        // Hidden when the saved layout is 2.
        if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 2)
        {
            gameObject.SetActive(false);
        }
    }
}
