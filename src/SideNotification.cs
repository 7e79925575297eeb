using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A notice that slides in at the side of the match screen (runs needed and what they win), stays
/// a few seconds and goes.
/// </summary>
public class SideNotification : MonoBehaviour
{
    public static SideNotification sm;

    public GameObject panel;
    public Text bigText;
    public Text smallText;
    public float showTime = 3f;

    void Awake()
    {
        sm = this;
        panel.SetActive(false);
    }

    public void ComeAndShow(string big, string small)
    {
        bigText.text = big;
        smallText.text = small;
        StopAllCoroutines();
        StartCoroutine(showAndGo());
    }

    IEnumerator showAndGo()
    {
        panel.SetActive(true);
        yield return new WaitForSecondsRealtime(showTime);
        panel.SetActive(false);
    }
}
