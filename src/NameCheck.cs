using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 名前入力がされているか監視し、ボタンのアクティブ状態を変更する
/// </summary>
public class NameCheck : MonoBehaviour
{
    [SerializeField]
    private Text name;
    private Button button;
    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so clearing the name field disables the button again without any
        // change event.
        if (!string.IsNullOrEmpty(name.text))
        {
            button.interactable = true;
        }
        else
        {
            button.interactable = false;
        }
    }
}
