/*
 * Shows a campaign info panel with title and body text, fading its CanvasGroup in or out over 0.2
 * seconds. After fading in, the panel tells the panel held in
 * ECLCampaignScreen.instance.activeInfo to close, then takes that reference. OnTap fades out
 * normally; with screenChange it hides at once and clears the reference.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ECLCampaignInfo : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtBody;
    public Button btnInfo;

    CanvasGroup myCanvasGroup;

    private void Awake()
    {
        // The CanvasGroup must be on the same object, since both fades and OnTap use it.
        myCanvasGroup = GetComponent<CanvasGroup>();
    }

    public void Set(string campaignTitle, string infoBody)
    {
        txtTitle.text = campaignTitle;
        txtBody.text = infoBody;
    }

    internal void Reveal()
    {
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        float _timer = Time.time;
        while (Time.time - _timer < 0.2f)
        {
            myCanvasGroup.alpha = Mathf.Lerp(0, 1, (Time.time - _timer) / 0.2f);
            yield return null;
        }

        // The previous panel is told to close only after this fade ends, so both can be visible
        // during the fade.
        ECLCampaignScreen.instance.activeInfo?.OnTap();
        ECLCampaignScreen.instance.activeInfo = this;

        // The info button stays disabled while the panel is open and is re-enabled on either close
        // path.
        btnInfo.interactable = false;
        myCanvasGroup.alpha = 1;
    }

    public void OnTap(bool screenChange = false)
    {
        if (!screenChange)
        {
            StartCoroutine(FadeOut()); return;
        }

        // The immediate path clears activeInfo without checking that it points at this panel.
        myCanvasGroup.alpha = 0;
        btnInfo.interactable = true;
        ECLCampaignScreen.instance.activeInfo = null;
        gameObject.SetActive(false);
    }

    IEnumerator FadeOut()
    {
        float _timer = Time.time;
        while (Time.time - _timer < 0.2f)
        {
            myCanvasGroup.alpha = Mathf.Lerp(1, 0, (Time.time - _timer) / 0.2f);
            yield return null;
        }
        myCanvasGroup.alpha = 0;

        btnInfo.interactable = true;
        // activeInfo may already point at another panel; the reference is cleared only when it
        // still points at this one.
        if (ECLCampaignScreen.instance.activeInfo == this)
            ECLCampaignScreen.instance.activeInfo = null;
        this.gameObject.SetActive(false);
    }
}
