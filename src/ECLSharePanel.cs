using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The share prompt of a cash league milestone: its text, Share and Later.
/// </summary>
public class ECLSharePanel : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Text Txt_message;
    public SharePoint sharePoint;

    public void Set(SharePoint sharePoint)
    {
        this.sharePoint = sharePoint;
        Txt_message.text = System.Text.RegularExpressions.Regex.Unescape(ECLShare.TextForShare[sharePoint]);
    }

    public void Reveal()
    {
        canvasGroup.Reveal(0.3f);
    }

    public void OnClickShare()
    {
        ECLShare.instance.Share(sharePoint);
    }

    public void OnClickLater()
    {
        AnalyticsEventSystem.instance.SocialSharing("Later", sharePoint.ToString());
        gameObject.Hide();
    }
}
