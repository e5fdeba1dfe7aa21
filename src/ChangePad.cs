/*
 * Button handlers that store the pad choice in GamePadPrefs: 2 from SetPad, 1 from FixedPad.
 */
using UnityEngine;

public class ChangePad : MonoBehaviour
{
  public ChangePad()
    {

    }
    public void SetPad()
    {
        SingletonMonoBehaviour<GamePadPrefs>.Instance.SavePadPrefs(2);
    }

    public void FixedPad()
    {
        SingletonMonoBehaviour<GamePadPrefs>.Instance.SavePadPrefs(1);
    }
}
