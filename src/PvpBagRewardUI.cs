/*
 * Shows a reward bag in two steps and adds its cards to the player's PvP collection. ShowBag opens
 * the tap screen with the bag's name and sprite, and BagReady shows the tap button. onTapBtn takes
 * the sprite and reward info from PvPReferralBonusScreen.instance and passes them to
 * ShowBagReward. ShowBagReward swaps to the reward screen, adds any new cards to PvPManager's
 * collection, and rebuilds the grid with one CardReward per acquired card. onBack hides both
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpBagRewardUI : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so whichever instance woke last is the one other scripts reach.
    /// </summary>
    public static PvpBagRewardUI instance;
    [Tooltip("Tap Screen")]
    public GameObject rewardScreen;
    [Tooltip("Bag Name")]
    public Text rewardbagName;
    [Tooltip("Bag Image")]
    public GameObject bagImage;

    [Tooltip("PvPBagReward")]
    public GameObject rewardBagScreen;
    [Tooltip("Bag Name in PvPBagReward Screen")]
    public Text rewardbagNamePurcahsed;
    [Tooltip("Bag Image in PvPBagReward Screen")]
    public GameObject bagImagePurchased;

    [Tooltip("Lines in PvPBagReward BagScreen MidPanel BG")]
    public GameObject lineLessThen5;
    [Tooltip("Lines in PvPBagReward BagScreen MidPanel BG")]
    public GameObject greaterThen4;
    [Tooltip("Grid in PvPBagReward.BagScreen.MidPanel.BG")]
    public GameObject parentStd;
    [Tooltip("Reward Card Prefab Assets.Dev2.Scripts")]
    public GameObject cardReward;
    [Tooltip("Card Types Sprites")]
    public Sprite goldType;
    [Tooltip("Card Types Sprites")]
    public Sprite commonType;
    [Tooltip("Button to tap to open bag")]
    public GameObject tapBtn;

    private void Awake()
    {
        instance = this;
    }

    public void ShowBag(string bagName, Sprite bagSprite)
    {

        rewardScreen.gameObject.SetActive(true);

        rewardbagName.text = bagName;
        bagImage.GetComponent<Image>().sprite = bagSprite;
    }

    public void BagReady()
    {
        tapBtn.SetActive(true);
    }

    public void onTapBtn()
    {
        ShowBagReward(PvPReferralBonusScreen.instance.rewardBagSprite, PvPReferralBonusScreen.instance.bagRewardInfo);
    }

    //Show Bag Reward after clicking on tap

    public void ShowBagReward(Sprite bagSprite, CricketBagsRewardInfo cricketBagReward)
    {

        rewardScreen.gameObject.SetActive(false);
        rewardBagScreen.gameObject.SetActive(true);

        // The bag name is copied from the tap screen's label, so ShowBag must have run first for
        // the right name to appear.
        rewardbagNamePurcahsed.text = rewardbagName.text;
        bagImagePurchased.GetComponent<Image>().sprite = bagSprite;

        // Chooses the line art by card count. For example, 3 cards use lineLessThen5, and 5 or
        // more use greaterThen4.
        if(cricketBagReward.accquiredCards.Length < 5)
        {
            lineLessThen5.gameObject.SetActive(true);
            greaterThen4.gameObject.SetActive(false);
        }
        else
        {
            greaterThen4.gameObject.SetActive(true);
            lineLessThen5.gameObject.SetActive(false);
        }

        //------->v2.1.26( when received the bag gift in pvp, added the player in pvp collection)

        foreach (Card cardInfo in cricketBagReward.accquiredCards)
        {
            // A card is added only when the collection has no entry with the same keyname and
            // level. Collection entries already present are left as they are.
            if (!PvPManager.instance.IsCardInCollection(cardInfo.keyname, cardInfo.level))
            {
                PvPManager.instance.cardCollection.cards.Add(cardInfo);
                
            }
        }
        Debug.Log(cricketBagReward.accquiredCards.Length);

        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and every old child is removed.
        for (int i = 0; i < parentStd.transform.childCount; i++)
        {
            Destroy(parentStd.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < cricketBagReward.accquiredCards.Length; i++)
        {
            CardReward tempProduct = Instantiate(cardReward, parentStd.transform).GetComponent<CardReward>();

            // Display data comes from the collection entry found by keyname, and the player info
            // comes from the acquired card itself. Both lookups depend on the cards added to the
            // collection just above.
            Card card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(cricketBagReward.accquiredCards[i].keyname);

            PlayerInfo player = PvPManager.instance.getPlayerInfoFromCard(cricketBagReward.accquiredCards[i]);

            CardInfo(tempProduct, player, card);

            Debug.Log(card.keyname);

        }

    }

    bool isNameContains(string name, int levelNo)
    {
        for (int i = 0; i < PvPManager.instance.cardCollection.cards.Count; i++)
        {
            if (PvPManager.instance.cardCollection.cards[i].keyname == name)
            {
                Debug.Log(PvPManager.instance.cardCollection.cards[i].keyname + "PvPManager.instance.cardCollection[i].keyname");
                PvPManager.instance.cardCollection.cards[i].noOfCards++;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Styles one reward card. Common cards get white level text and gold cards get black level
    /// text. Any other card type leaves the prefab's sprite and level text unchanged. The name
    /// label shows the card's keyname.
    /// </summary>
    public void CardInfo(CardReward item, PlayerInfo q, Card p)
    {
        if (p.cardType == "common")
        {
            item.cardType.sprite = commonType;
           
            item.level.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            item.levelNo.color = Color.white;

            item.levelNo.text = p.level.ToString();
        }
        else if (p.cardType == "gold")
        {
            item.cardType.sprite = goldType;
            item.level.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
            item.levelNo.color = Color.black;

            item.levelNo.text = p.level.ToString();
        }
        if (!q.isRightHanded)
        {
            item.battingHand.text = "LEFT HANDED";
        }
        else
        {
            item.battingHand.text = "RIGHT HANDED";
        }
        item.playerName.text = p.keyname;
    }

    /// <summary>
    /// Hides both screens and leaves the grid's child cards in place, so the next ShowBagReward
    /// clears them.
    /// </summary>
    public void onBack()
    {
        rewardBagScreen.gameObject.SetActive(false);
        rewardScreen.gameObject.SetActive(false);
    }
}
