/*
 * Shows the pause canvas and sets Time.timeScale to 0, which freezes scaled time; PauseCancel
 * hides the canvas and sets it back to 1.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    [SerializeField]
    private GameObject pauseCanvas;

    public void pause() {
        pauseCanvas.SetActive(true);
        Time.timeScale = 0;
    }

    void Update()
    {

    }

    public void PauseCancel() {
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;
    }
}
