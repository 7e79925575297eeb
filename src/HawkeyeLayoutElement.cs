/*
 * Controls one UI element made of a coloured ball image and a speed label. setData fills in the
 * element and makes it visible, show and hide toggle the whole object, and showSpeed and hideSpeed
 * toggle only the label. Awake caches the label's GameObject, so the speed toggles depend on Awake
 * having already run.
 */
using UnityEngine;
using UnityEngine.UI;

public class HawkeyeLayoutElement : MonoBehaviour
{
    public Text speedText;
    public Image ballImage;
    private GameObject speedTextGO;

    public void Awake()
    {
        speedTextGO = this.speedText.gameObject;
    }

    public void setData(string speedText, Color color)
    {
        // Activating here lets a single setData call both refresh and reveal an element that was
        // hidden earlier.
        this.gameObject.SetActive(true);
        this.speedText.text = speedText;
        this.ballImage.color = color;
    }

    public void showSpeed()
    {
        this.speedTextGO.SetActive(true);
    }
    public void hideSpeed()
    {
        this.speedTextGO.SetActive(false);
    }

    public void show()
    {
        this.gameObject.SetActive(true);
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }
}
