/*
 * Drives the PvP captain-choice panel, where each card in captainCard shows one entry of
 * PvPManager.instance.selectedCards and the chosen captain is stored in
 * PvPManager.instance.teamCaptain. InitSelectedPlayerCard fills the cards, UpdateCaptainCard
 * records a new pick and moves the highlight, and goToBattingOrderScreen checks the pick before
 * switching TeamUIManager panels to the batting order. The captain tutorial is shown only while
 * neither "captainFtue" nor "teamFTUE" is "true" in PlayerPrefs and the saved strategy has no
 * team. Leaving for the batting order ends that tutorial by saving "captainFtue".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PvPCaptainSelection : MonoBehaviour {


    /// <summary>
    /// Assigned in Awake, so whichever instance woke last is the one other scripts reach.
    /// </summary>
    public static PvPCaptainSelection instance;
    public CaptainCard[] captainCard;
    public Sprite addButton;
    public Sprite defaultButton;
    public Sprite commonCardSprite;
    public Sprite goldCardSprite;
    public GameObject ftueImage;
    public GameObject ftueImage2;
    public GameObject cardAnimationobject;
    public GameObject assignButtonObject;
    PlayerInfo pInfo;
    Card card;

    private void OnEnable()
    {
        StartCoroutine(InitFTUE());
    }

    /// <summary>
    /// Repeats the tutorial check each time the panel is enabled. The 0.02 second wait lets
    /// PvPManager and its game data be ready first. When the check fails, the card animation is
    /// switched off so a panel that showed the tutorial earlier does not keep animating.
    /// </summary>
    IEnumerator InitFTUE()
    {
        yield return new WaitForSeconds(0.02f);
        if(PlayerPrefs.GetString("captainFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
        {
            Debug.LogError("Inside Captain selection FTUE===============");
            Debug.LogError("PlayerPrefs.GetString(\"captainFtue\") :" + PlayerPrefs.GetString("captainFtue"));
            Debug.LogError("PlayerPrefs.GetString(\"teamFTUE\") :" + PlayerPrefs.GetString("teamFTUE"));

            ftueImage.SetActive(true);
            ftueImage2.SetActive(false);
            cardAnimationobject.GetComponent<Animator>().enabled = true;
        }
        else
        {
            cardAnimationobject.GetComponent<Animator>().enabled = false;
        }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Same check as InitFTUE, done once at start-up so the tutorial state is set before the
    /// delayed check runs.
    /// </summary>
    void Start()
    {
        
        if (PlayerPrefs.GetString("captainFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
        {
            ftueImage.SetActive(true);
            ftueImage2.SetActive(false);
            cardAnimationobject.GetComponent<Animator>().enabled = true;
        }
        else
        {
            cardAnimationobject.GetComponent<Animator>().enabled = false;
        }
    }

    /// <summary>
    /// Fills each captain card from the selected player at the same index, so selectedCards must
    /// hold at least captainCard.Length entries. The card data (level, type) comes from the card
    /// collection, and the name and batting hand come from the player info. The current captain
    /// gets a "(C)" suffix and the addButton sprite, and every other card gets defaultButton.
    /// </summary>
    public void InitSelectedPlayerCard()
    {
        for (int i = 0; i < captainCard.Length; i++)
        {
            card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.selectedCards[i]);
            pInfo = PvPManager.instance.getPlayerInfoFromKeyName(PvPManager.instance.selectedCards[i]);

            if (PvPManager.instance.teamCaptain == PvPManager.instance.selectedCards[i])
            {
                captainCard[i].playerNameText.text = pInfo.fullName.ToString() + "(C)";

                captainCard[i].bttnImage.sprite = addButton;
            }
            else
            {
                captainCard[i].playerNameText.text = pInfo.fullName.ToString();

                captainCard[i].bttnImage.sprite = defaultButton;
            }

            if (pInfo.isRightHanded)
            {
                captainCard[i].playerStyle.text = "RHB";
            }
            else
            {
                captainCard[i].playerStyle.text = "LHB";
            }

            captainCard[i].playerLevelNumber.text = card.level.ToString();

            // Gold cards use dark level text so it stays readable on the gold sprite. Any other
            // type, not only "common", gets the common sprite and white text.
            if (card.cardType == "gold")
            {
                captainCard[i].playerCardImage.sprite = goldCardSprite;
                captainCard[i].playerLevelNumber.color = Color.black;
                captainCard[i].playerlevelText.color = Color.black;
            }
            else
            {
                captainCard[i].playerCardImage.sprite = commonCardSprite;
                captainCard[i].playerLevelNumber.color = Color.white;
                captainCard[i].playerlevelText.color = Color.white;
            }

            // Saves the key name on the card, so a tap can later pass it to UpdateCaptainCard.
            captainCard[i].playerName = pInfo.keyName;
        }
    }

    /// <summary>
    /// Walks selectedCards by index and uses the same index into captainCard. Only the matching
    /// card gets addButton. If the name matches nothing, every card is reset to defaultButton and
    /// teamCaptain keeps its earlier value.
    /// </summary>
    public void UpdateCaptainCard(string playerName)
    {
        for (int i = 0; i < PvPManager.instance.selectedCards.Count; i++)
        {
            if (playerName==PvPManager.instance.selectedCards[i])
            {
                PvPManager.instance.teamCaptain = playerName;
                captainCard[i].bttnImage.sprite = addButton;
            }
            else
            {
                captainCard[i].bttnImage.sprite = defaultButton;
            }
        }
    }

    public void goToBattingOrderScreen()
    {
        // The captain must also still be one of the selected cards. A captain left over from an
        // earlier selection blocks moving on just as an empty one does.
        if (string.IsNullOrEmpty(PvPManager.instance.teamCaptain) || !PvPManager.instance.selectedCards.Contains(PvPManager.instance.teamCaptain))
        {
            NotificationMessage.nm.ComeAndShow("PLEASE SELECT YOUR TEAM CAPTAIN");
            return;
        }
       
        
            TeamUIManager.instance._BattingOrderBoardPanel.SetActive(true);
            TeamUIManager.instance._BowlingOrderBoardPanel.SetActive(false);
            TeamUIManager.instance._PlayerSelectionListPanel.SetActive(false);
            TeamUIManager.instance._PlayerScreen.SetActive(false);
            TeamUIManager.instance._CaptainSelectionPanel.SetActive(false);

            // Clears the back-navigation flag so TeamUIManager treats this as a forward move into
            // the batting order.
            TeamUIManager.instance.isBackFromBattingOrderScreen = false;
            LoadPvPDashBoardScreen.inst.currentScreen = screenName.BATTINGORDERSCREEN;

            // Batting order is set up only after its panel has been activated above.
            BattingOrder.instance.InitBattingOrder();
            BattingOrder.instance.resetEnableGLow();


        // The tutorial ends here and not when a captain is picked, so leaving this screen is what
        // marks it as seen.
        if (PlayerPrefs.GetString("captainFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
        {
            PlayerPrefs.SetString("captainFtue", "true");
            PvPManager.instance.SavePrefs();

            ftueImage2.SetActive(false);
        }
    }
}
