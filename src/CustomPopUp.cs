using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hint box of the menu walkthrough, sized and placed by its caller over the part it explains.
/// </summary>
public class CustomPopUp : MonoBehaviour
{
    public static CustomPopUp instance;

    public GameObject popUp;
    public RectTransform box;
    public Text message;

    void Awake()
    {
        instance = this;
        popUp.SetActive(false);
    }

    public void show(float width, float height, float x, float y, string text)
    {
        box.sizeDelta = new Vector2(width, height);
        box.anchoredPosition = new Vector2(x, y);
        message.text = text;
        popUp.SetActive(true);
    }

    public void hide()
    {
        popUp.SetActive(false);
    }
}
