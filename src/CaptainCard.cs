using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card on the captain selection screen. playerName holds the keyname of the player shown;
/// tapping the card makes that player the captain.
/// </summary>
public class CaptainCard : MonoBehaviour
{
    public Image bttnImage;
    public Image playerCardImage;
    public Text playerLevelNumber;
    public Text playerlevelText;
    public Text playerNameText;
    public Text playerStyle;
    public string playerName;

    public void OnCaptainCardClick()
    {
        PvPCaptainSelection.instance.UpdateCaptainCard(playerName);
    }
}
