using UnityEngine;

public class SelectScript : MonoBehaviour
{
    // Start is called before the first frame update
    public SelectScript()
    {

    }
    void Start()
    {
        // Hidden when the saved layout is 1.
        if(SingletonMonoBehaviour<GamePadPrefs>.Instance.LoadPadPrefs() == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
