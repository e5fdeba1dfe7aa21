/*
 * Resizes the HP bar image to a fraction hp between 0 and 1, cropping the texture through uvRect
 * instead of squashing it; Damage shrinks the height and BossDamage the width.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPManager : MonoBehaviour
{
    private RectTransform rectTransform;
     private RawImage hpImage;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        hpImage = GetComponent<RawImage>();
    }

    public void Damage(float hp)
    {
            Vector2 v = rectTransform.sizeDelta;
            // For a 200-pixel-high texture and hp 0.4, the height becomes 80 and the uv height
            // 0.4.
            v.y = hpImage.texture.height * hp;
            rectTransform.sizeDelta = v;

            Rect rect = hpImage.uvRect;
            rect.height = hp;
            hpImage.uvRect = rect;
    }

    public void BossDamage(float hp)
    {
        Vector2 v = rectTransform.sizeDelta;
        v.x = hpImage.texture.width * hp;
        rectTransform.sizeDelta = v;

        Rect rect = hpImage.uvRect;
        rect.width = hp;
        hpImage.uvRect = rect;
    }
}
