/*
 * When clicked, copies onImage's colour onto this object's own Image, then sets onImage to opaque
 * white.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTutToggleBtn : MonoBehaviour
{
    public Image onImage;

    public string screenName;

    public void OnClickLocalHandle()
    {
        GetComponent<Image>().color = onImage.color;
        onImage.color = new Color(1f, 1f, 1f, 1f);
    }

    public void RadarScreen()
    {
    }

    public void StrafeInstructions()
    {
    }

    public void HittingShots()
    {
    }

    public void BouncePosition()
    {
    }

    public void SpinSwing()
    {
    }

    public void SpeedSelection()
    {
    }
}
