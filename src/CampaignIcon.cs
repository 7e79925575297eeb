using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of a special-event contest in the history: two lines of text (month and year).
/// </summary>
public class CampaignIcon : MonoBehaviour
{
    public Text Txt_top;
    public Text Txt_bottom;

    public void Set(string top, string bottom)
    {
        Txt_top.text = top.ToUpper();
        Txt_bottom.text = bottom;
    }
}
