using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The view of one card in the collection and in a bag's reward list. newLabel is only on the bag
/// reward card; the collection card has the progress bar (cardsrequiredToShow, fillImage) instead.
/// Tapping a collection card opens its upgrade panel.
/// </summary>
public class CardReward : MonoBehaviour
{
    public string keyname;
    public Image cardType;
    public Image cardImage;
    public GameObject level;
    public Text levelNo;
    public Text battingHand;
    public Text noOfCards;
    public Text playerName;
    public Text cardsrequiredToShow;
    public Image fillImage;
    public GameObject newLabel;

    public void OnCardClick()
    {
        PvPRoleBasedhandler.instance.OnTapCardBtn(keyname, false);
    }
}
