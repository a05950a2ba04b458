using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives iTween's "onupdate" values for the Image or RawImage on this object.
/// </summary>
public class UI_Updates : MonoBehaviour
{
    public void UpdateAlpha(float alpha)
    {
        Image img = GetComponent<Image>();
        RawImage rawImg = GetComponent<RawImage>();
        if (img != null)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
        }
        else if (rawImg != null)
        {
            rawImg.color = new Color(rawImg.color.r, rawImg.color.g, rawImg.color.b, alpha);
        }
    }
}
