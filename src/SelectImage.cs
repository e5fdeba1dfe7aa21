/*
 * Shows each stage image only when its saved unlock flag is true, writing all four flags as false
 * on first run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SelectImage : MonoBehaviour {
    [SerializeField]
    Image[] StageImages = new Image[4];

    private void Start()
    {
        // Only the Stage2 key is checked, so if it exists the other three flags are not rewritten.
        if(!SaveData.HasKey("Stage2"))
        {
            SaveData.SetBool("Stage2", false);
            SaveData.SetBool("Stage3", false);
            SaveData.SetBool("Stage4", false);
            SaveData.SetBool("Stage5", false);
        }

        // Image slot 0 maps to Stage2, so slot n shows stage n+2.
        StageImages[0].gameObject.SetActive(SaveData.GetBool("Stage2",false));
        StageImages[1].gameObject.SetActive(SaveData.GetBool("Stage3", false));
        StageImages[2].gameObject.SetActive(SaveData.GetBool("Stage4", false));
        StageImages[3].gameObject.SetActive(SaveData.GetBool("Stage5", false));
    }

    private void Update()
    {
        
    }

}
