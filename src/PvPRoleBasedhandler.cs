/*
 * Drives the card collection and card upgrade screens. It builds one card view per owned card
 * under the role tab that matches the player's role, and fills each view with level, batting hand,
 * count and upgrade progress. Tapping a card opens an upgrade panel with cost, level and combined
 * stats. An upgrade checks connectivity, card count and coin balance, using values left in fields
 * by the last CardInfo and OnTapCardBtn calls, then calls the upgrade API, writes the returned
 * card and wallet back into PvPManager and redraws the panel. PlayerPrefs flags move a first-time
 * tutorial through these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PvPRoleBasedhandler : MonoBehaviour
{
    /// <summary>
    /// Card views built by InitializeAllData; cleared and refilled on each call.
    /// </summary>
    public List<CardReward> allUserdata;

    /// <summary>
    /// Assigned in Awake; a later instance replaces the reference.
    /// </summary>
    public static PvPRoleBasedhandler instance;
    public GameObject pvpUserCards;
    public GameObject card;
    public GameObject[] clickOnRole;
    public GameObject[] roleBasedCard;
    /// <summary>
    /// Indexed by role tab: 0 batsman, 1 bowler, 2 all-rounder, 3 keeper, matching
    /// InitializeAllData. Every tab array needs at least four entries because the tab loops run to
    /// index 3.
    /// </summary>
    public GameObject[] content;
    public Text[] rolename;
    /// <summary>
    /// Static, so the count is shared by all instances and grows with every card view
    /// InitializeAllData creates.
    /// </summary>
    public static int noOfCards;
    public Text noOfCoinsText;

    [Header("Card Info")]
    public Sprite goldType;
    public Sprite commonType;
    public Sprite yellowImage;
    /// <summary>
    /// Passed to CardInfo to show or hide the NEW label; InitializeAllData sets it false before
    /// each card.
    /// </summary>
    public bool isNew;

    [Header("Update Card Parameters")]
    public GameObject oneCard;
    public GameObject upgradeScreen;
    public Text noofCoins;
    public Text currentLevelNo;
    public CricketBagsRewardInfo cricketBagReward;
    public Text battingAccuracyCombined;
    public Text powerCombined;
    public Text bowlingAccuracyCombined;
    public Text bowlingSpeed;
    public Text turnCombined;
    public Image fillImage;
    /// <summary>
    /// Keyname of the card last opened in the upgrade panel; getUpdatedCard sends it to the upgrade
    /// API.
    /// </summary>
    public string keyName;
    public bool iSUpgradedCard = false;
    int levelno;

    /// <summary>
    /// Holds the wallet and card from the last upgrade response; OnCrossBtn uses its card keyname
    /// to choose which view to redraw.
    /// </summary>
    public CardUpgradeInfo cardUpgrade;
    public GameObject pvpStoreScreen;

    public GameObject maxLevelBtn;
    public GameObject upgradedBtn;
    /// <summary>
    /// Required and owned counts written by CardInfo only for a view with no newLabel whose card is
    /// below its last upgrade index. OnUpgradeBtn compares them, so they reflect whichever such
    /// view was drawn last.
    /// </summary>
    public int noOfCardsRequired;
    public int noOfCard;
    public GameObject BarFill;

    [Header("FTUE")]
    public GameObject cardcollectionScreenFTUE;

    [Header("FTUE")]
    public GameObject cardUpgradeFTUE;

    /// <summary>
    /// Card view used by the tutorial; SetFTUECardData fills it and the tutorial steps switch its
    /// Animator off and on.
    /// </summary>
    public CardReward specialCard;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every child is reached by index.
    /// </summary>
    void ClearOldCards()
    {
        for (int i = 0; i < content.Length; i++)
        {
            for (int j = 0; j < content[i].transform.childCount; j++)
            {
                Destroy(content[i].transform.GetChild(j).gameObject);
            }
        }
        allUserdata.Clear();
    }

    /// <summary>
    /// Resets scroll positions, selects the first tab, clears old views and builds one view per
    /// collection card. A card whose role matches none of the four role strings gets no view.
    /// </summary>
    public void InitializeAllData()
    {
        if(!pvpUserCards.gameObject.activeSelf)
        {
            pvpUserCards.gameObject.SetActive(true);
        }

        for (int i = 0; i < content.Length; i++)
        {
            content[i].transform.localPosition = Vector3.zero;

        }
       
        // Tabs 1 to 3 get the unselected look (blue tint, no sprite); tab 0 then gets the selected
        // look (yellow sprite, white tint).
        for (int i = 1; i < 4; i++)
        {
            roleBasedCard[i].gameObject.SetActive(false);
            clickOnRole[i].GetComponent<Image>().color = new Color32(15, 121, 204, 255);
            clickOnRole[i].GetComponent<Image>().sprite = null;
        }

        roleBasedCard[0].gameObject.SetActive(true);
        noOfCoinsText.text = PvPManager.instance.GetCoinsFromWallet().ToString();
        content[0].gameObject.SetActive(true);
        clickOnRole[0].GetComponent<Image>().sprite = yellowImage;
        clickOnRole[0].GetComponent<Image>().color = Color.white;
        ClearOldCards();
        for (int i = 0; i < PvPManager.instance.cardCollection.cards.Count; i++)
        {
            isNew = false;
            MyDebug._log(PvPManager.instance.cardCollection.cards.Count);
            PlayerInfo q = PvPManager.instance.getPlayerInfoFromCard(PvPManager.instance.cardCollection.cards[i]);
            // The role chooses the content parent for the new view; the four branches differ only
            // in the content index.
            if(q.role == "BATSMAN")
            {
                noOfCards++;
                GameObject player = Instantiate(card,content[0].transform);
                player.SetActive(true);

                CardReward item1 = player.GetComponent<CardReward>();
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[i].keyname);
                allUserdata.Add(item1);
                CardInfo(item1, q, p, isNew);
            }

            if(q.role == "BOWLER")
            {
                noOfCards++;
                GameObject player = Instantiate(card, content[1].transform);
                player.SetActive(true);
                CardReward item1 = player.GetComponent<CardReward>();
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[i].keyname);
                allUserdata.Add(item1);
                CardInfo(item1, q, p, isNew);
            }

            if(q.role == "ALL_ROUNDER")
            {
                noOfCards++;
                GameObject player = Instantiate(card, content[2].transform);
                player.SetActive(true);
                CardReward item1 = player.GetComponent<CardReward>();
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[i].keyname);
                allUserdata.Add(item1);
                CardInfo(item1, q, p, isNew);
            }

            if(q.role == "KEEPER")
            {
                noOfCards++;
                GameObject player = Instantiate(card, content[3].transform);
                player.SetActive(true);
                CardReward item1 = player.GetComponent<CardReward>();
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[i].keyname);
                allUserdata.Add(item1);
                CardInfo(item1, q, p, isNew);
            }
        }

    }

    /// <summary>
    /// Linear scan of the bag's acquired cards for a matching keyname; the first match returns
    /// true.
    /// </summary>
    bool isNameContains(string name,int levelNo)
    {
        for (int i = 0; i < cricketBagReward.accquiredCards.Length; i++)
        {
            if (cricketBagReward.accquiredCards[i].keyname == name)
            {
                MyDebug._log(cricketBagReward.accquiredCards[i].keyname + "cricketBagReward.accquiredCards[i].keyname");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Selects tab i, which must be 0 to 3. That tab gets its card panel, the yellow sprite and a
    /// black label; the other three get the blue unselected look and white labels.
    /// </summary>
    public void OnClickRole(int i)
    {
        roleBasedCard[i].gameObject.SetActive(true);
        content[i].gameObject.SetActive(true);
        clickOnRole[i].GetComponent<Image>().color = Color.white;
        clickOnRole[i].GetComponent<Image>().sprite = yellowImage;
        rolename[i].color = Color.black;
        for (int j = 0; j < 4; j++)
        {
            if (j != i)
            {
                roleBasedCard[j].gameObject.SetActive(false);
                content[j].gameObject.SetActive(true);
                clickOnRole[j].GetComponent<Image>().color = new Color32(15, 121, 204, 255);
                clickOnRole[j].GetComponent<Image>().sprite = null;
                rolename[j].color = Color.white;
            }
        }
    }
    /// <summary>
    /// Fills a card view from card data p and player data q. Card types other than "common" or
    /// "gold" leave the type sprite and level text unchanged. The progress bar and card image are
    /// set only on views with no newLabel; views that have one only get it shown or hidden by
    /// isNew.
    /// </summary>
    public void CardInfo(CardReward item1, PlayerInfo q,Card p,bool isNew)
    {
        if (p.cardType == "common")
        {
            item1.cardType.sprite = commonType;
            item1.level.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            item1.levelNo.color = Color.white;
            item1.levelNo.text = p.level.ToString();
        }
        else if (p.cardType == "gold")
        {
            item1.cardType.sprite = goldType;
            item1.level.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
            item1.levelNo.color = Color.black;
            item1.levelNo.text = p.level.ToString();

        }
        if (q.isRightHanded == false)
        {
            item1.battingHand.text = "LHB";
        }
        else
        {
            item1.battingHand.text = "RHB";
        }
            item1.noOfCards.text = "x"+ p.noOfCards.ToString();
            item1.playerName.text = q.name;
        item1.keyname = p.keyname;
        if (item1.newLabel == null)
        {
            // cardsRequiredToUpgrade is indexed by the current level, so a card at or past its
            // last index shows no progress and the count fields keep their earlier values.
            // Example: level 2 with 3 owned and cardsRequiredToUpgrade[2] = 6 shows "3/6 CARDS"
            // and a fill of 0.5.
            if (p.level < p.cardsRequiredToUpgrade.Length)
            {
                BarFill.SetActive(true);
                noOfCardsRequired = p.cardsRequiredToUpgrade[p.level];
                noOfCard = p.noOfCards;
                item1.cardsrequiredToShow.text = p.noOfCards + "/" + noOfCardsRequired + " CARDS";
                // The float cast avoids integer division, which would give 0 until the requirement
                // is met.
                item1.fillImage.fillAmount = (float) p.noOfCards / noOfCardsRequired; // no of cards have upgrades
            }
            if (p.cardType == "common")
            {
                item1.cardImage.sprite = commonType;
            }
            else if (p.cardType == "gold")
            {

                item1.cardImage.sprite = goldType;
            }
        }

        if (item1.newLabel != null)
        {
            if (isNew == true)
            {
                item1.newLabel.SetActive(true);
            }
            else
            {
                item1.newLabel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the collection screen, clears the dashboard's current screen, refreshes its coin text
    /// and sends a home-screen-loaded analytics event.
    /// </summary>
    public void OnBackBtn()
    {
        pvpUserCards.gameObject.SetActive(false);
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
        LoadPvPDashBoardScreen.inst.noOfCoins.GetComponent<Text>().text = PvPManager.instance.GetCoinsFromWallet().ToString();
        Debug.LogError("back from player cards");
        AnalyticsEventSystem.instance.PvPEpicCareer_Homescreen(AnalyticsEventSystem.loadedOrClicked.Loaded.ToString(), PvPManager.instance.gameData.metadata.wallet.coins, PvPManager.instance.gameData.userProfile.stars, EnergySystemHandler.instance.energySystem.availableEnergy, PvPManager.instance.isUserInstallByReferral, false);
    }

    #region CardUpgradeInfo
    /// <summary>
    /// Opens the upgrade panel for a card. It shows the cost of the next level, the level out of 5,
    /// and combined stats built from the card's index-0 multipliers and the player's ability
    /// ranges.
    /// </summary>
    public void OnTapCardBtn(string keyname,bool iSUpgradedCard)
    {
        noOfCoinsText.text = PvPManager.instance.GetCoinsFromWallet().ToString();
        // Runs only while both tutorial flags are stored as "false"; it swaps the collection hint
        // for the upgrade hint.
        if(PlayerPrefs.GetString("IsCardCollectionFTUE") == "false" &&PlayerPrefs.GetString("IsCardUpgarded") == "false" )
        {
            cardcollectionScreenFTUE.SetActive(false);
            specialCard.GetComponent<Animator>().enabled = false;
            cardUpgradeFTUE.SetActive(true);
        }
        Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(keyname);
        // cost is indexed by level. When level equals the cost length the card is at its top
        // level, and the max-level branch below handles the buttons instead.
        if (p.level < p.cost.Length)
        {
            noofCoins.text = p.cost[p.level].ToString();
            MyDebug._log((float)p.cost[p.level]);
            maxLevelBtn.SetActive(false);
            upgradedBtn.SetActive(true);
        }
        currentLevelNo.text = p.level + "/"+"5";
        // Level is shown out of a fixed 5; for example, level 2 fills 0.4.
        fillImage.fillAmount = p.level / 5f;
        PlayerInfo q = PvPManager.instance.getPlayerInfoFromCard(p);
        // Accuracy is the card multiplier times the player's base value, rounded; for example, 0.9
        // × 80 gives 72.
        battingAccuracyCombined.text = (Math.Round((p.battingAccuracy[0]) * (q.battingAccuracy),0)).ToString();
        // Mathf.Lerp clamps the card factor to 0..1 and places power between the player's minimum
        // and maximum, then scales by 100. Example: min 0.6, max 1.0, factor 0.5 gives 0.8, shown
        // as 80.
        powerCombined.text = (Math.Round(Mathf.Lerp(q.ability.minPower, q.ability.maxPower, p.maxPower[0]) * 100, 0)).ToString();
        bowlingAccuracyCombined.text = (Math.Round((p.bowlingAccuracy[0]) * (q.bowlingAccuracy),0)).ToString();
        // Speed is interpolated the same way and then multiplied by 3.6; for example, 25 becomes
        // 90.
        bowlingSpeed.text = (Math.Round(Mathf.Lerp(q.ability.minBowlingspeed, q.ability.maxBowlingSpeed, p.maxBowlingSpeed[0])* 3.6f, 0)).ToString();

        // These lines only log values and do not change the panel.
        MyDebug.LogCM("Mat)" + Mathf.Lerp(80, 100, 0.2f));
        MyDebug.LogCM("Mat)" + Mathf.Lerp(80, 100, 0.4f));
        MyDebug.LogCM("Mathf.Lerp(q.ability.minPower, q.ability.maxPower, card.maxPower[0])" + Mathf.Lerp(q.ability.minPower, q.ability.maxPower, p.maxPower[0]));
        MyDebug.LogCM("Mathf.InverseLerp(q.ability.minPower, q.ability.maxPower, card.maxPower[0])" + Mathf.InverseLerp(q.ability.minPower, q.ability.maxPower, Mathf.Lerp(q.ability.minPower, q.ability.maxPower, p.maxPower[0])));
        MyDebug.LogCM("Mathf.Lerp(q.ability.minPower, q.ability.maxPower, card.maxPower[1])" + Mathf.Lerp(q.ability.minPower, q.ability.maxPower, p.maxPower[1]));
        MyDebug.LogCM("Mathf.InverseLerp(q.ability.minPower, q.ability.maxPower, card.maxPower[0])" + Mathf.InverseLerp(q.ability.minPower, q.ability.maxPower, Mathf.Lerp(q.ability.minPower, q.ability.maxPower, p.maxPower[1])));
        MyDebug.LogCM("bowlingSpeed.text = System.Math.Round((Mathf.Lerp(q.ability.minBowlingspeed, q.ability.maxBowlingSpeed, card.maxBowlingSpeed[0])), 0)" + System.Math.Round(Mathf.Lerp(q.ability.minBowlingspeed, q.ability.maxBowlingSpeed, p.maxBowlingSpeed[0]), 0));
        MyDebug.LogCM("bowlingSpeed.text = System.Math.Round((Mathf.Lerp(q.ability.minBowlingspeed, q.ability.maxBowlingSpeed, card.maxBowlingSpeed[1])), 0)" + System.Math.Round(Mathf.Lerp(q.ability.minBowlingspeed, q.ability.maxBowlingSpeed, p.maxBowlingSpeed[1]), 0));

        if (!upgradeScreen.gameObject.activeSelf)
        {
            upgradeScreen.gameObject.SetActive(true);
        }
        // Stored for the upgrade call that may follow.
        this.keyName = p.keyname;
        CardReward item1 = oneCard.GetComponent<CardReward>();
        // Drawing oneCard through CardInfo also sets noOfCardsRequired and noOfCard for
        // OnUpgradeBtn when that view has no newLabel.
        CardInfo(item1, q, p, false);
        iSUpgradedCard = false;
        // At the top level the max button replaces the upgrade button and the progress bar is
        // hidden. This runs after CardInfo, so it overrides any BarFill that CardInfo turned on.
        if (p.level == p.cost.Length)
        {
            maxLevelBtn.SetActive(true);
            upgradedBtn.SetActive(false);
            BarFill.SetActive(false);
        }
    }
    /// <summary>
    /// Closes the panel, redraws the collection view whose keyname matches the last upgrade
    /// response, and restores the collection hint while both tutorial flags are still "false".
    /// </summary>
    public void OnCrossBtn()
    { 
        upgradeScreen.gameObject.SetActive(false);
        noOfCoinsText.text = PvPManager.instance.GetCoinsFromWallet().ToString();
        for(int i=0;i< allUserdata.Count; i++)
        {
            if (allUserdata[i].keyname == cardUpgrade.card.keyname)
            {
                PlayerInfo q = PvPManager.instance.getPlayerInfoFromCard(PvPManager.instance.cardCollection.cards[i]);
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[i].keyname);
                CardInfo(allUserdata[i], q, p, false);
            }
           
        }
        if (PlayerPrefs.GetString("IsCardCollectionFTUE") == "false" && PlayerPrefs.GetString("IsCardUpgarded") == "false")
        {
            Debug.Log("enter here");
            cardcollectionScreenFTUE.SetActive(true);
            specialCard.GetComponent<Animator>().enabled = true;

        }

    }
    /// <summary>
    /// Checks run in order: connectivity (its retry calls this method again), tutorial completion,
    /// enough cards, enough coins, then the upgrade call. Each failed check shows a dialog and
    /// returns.
    /// </summary>
    public void OnUpgradeBtn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetHandler.NoInternetHandlerChoice(()=> { }, OnUpgradeBtn, () => { }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
            return;
        }
        // The first upgrade attempt marks both tutorial flags "true" and saves, even if a later
        // check stops the upgrade.
        if(PlayerPrefs.GetString("IsCardCollectionFTUE") == "false" && PlayerPrefs.GetString("IsCardUpgarded") == "false" )
        {
            cardUpgradeFTUE.SetActive(false);
            cardcollectionScreenFTUE.SetActive(false);
            PlayerPrefs.SetString("IsCardUpgarded", "true");
            PlayerPrefs.SetString("IsCardCollectionFTUE", "true");
            PvPManager.instance.SavePrefs();
        }

        // Compares the counts left by the last CardInfo call on a view without a newLabel.
        if (noOfCardsRequired > noOfCard)
            {
                // YES opens the store on the cricket bag section, or loads the store screen when
                // no store instance exists; NO does nothing.
                ModalPanel.Instance().Choice("YOU DON'T HAVE SUFFICIENT CARDS TO UPGRADE.\nVISIT STORE TO BUY CARDS", "CARD UPGRADE",() => {
                    ModalPanel.Instance().ClosePanel();

                    if (PvPStore.instance != null)
                    {
                        LoadPvPDashBoardScreen.inst.currentScreen = screenName.STORE;
                        PvPStore.instance.gameObject.transform.parent.gameObject.SetActive(true);
                        PvPCricketBags.instance.OnTapCricketBag();
                }
                    else
                    {
                        LoadPvPDashBoardScreen.inst.GoToStoreScreen();
                    }
                }, () => {
                    
                }, "YES", "NO");
                return;
            }
            // The cost is read back from the panel text set by OnTapCardBtn; int.Parse throws if
            // that text is not a number.
            if (PvPManager.instance.GetCoinsFromWallet() < int.Parse(noofCoins.text))
            {
                MyDebug._log("Enter into it");
            // YES opens the store with its top bar and loads the coin packs, or loads the store
            // screen when no store instance exists.
            ModalPanel.Instance().Choice("YOU DON'T HAVE SUFFICIENT COINS TO UPGRADE.\n"+ "VISIT STORE TO BUY COINS", "CARD UPGRADE", () => {
                ModalPanel.Instance().ClosePanel();
                if (PvPStore.instance != null)
                {
                    LoadPvPDashBoardScreen.inst.currentScreen = screenName.STORE;
                    PvPStore.instance.gameObject.transform.parent.gameObject.SetActive(true);
                    PvPStore.instance.topBarStoreScreen.gameObject.SetActive(true);
                    PvPStore.instance.getCoinPacksInfo();

                }
                else
                {
                    LoadPvPDashBoardScreen.inst.GoToStoreScreen();
                }
                ModalPanel.Instance().ClosePanel();
            }, () => {

            }, "YES", "NO");
            return;
        }
        checkInternet();
    }
    /// <summary>
    /// Hands UpgradedApi to NoInternetHandler as the action and this method as the retry.
    /// </summary>
    public void checkInternet()
    {
        NoInternetHandler.NoInternetHandlerChoice(UpgradedApi, checkInternet, () => { }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    public void UpgradedApi()
    {
                    StartCoroutine(getUpdatedCard());
            }

    /// <summary>
    /// Starts the upgrade request as a separate coroutine and yields once. The outcome arrives only
    /// through the callbacks, so this coroutine can finish before the request does.
    /// </summary>
    IEnumerator getUpdatedCard()
    {
        StartCoroutine(PvPApisHandler.instance.upgradeCard(keyName, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, (CardUpgradeInfo CardUpgradeInfo) =>
        {
            // On success it hides the loading screen and stores the wallet and card. It then
            // replaces the matching collection entry, redraws the panel through OnTapCardBtn and
            // logs an analytics event with the new level.
            if (CardUpgradeInfo != null)
            {
                PvpLoadingScreen.instance.Hide();
                cardUpgrade.wallet = CardUpgradeInfo.wallet;
                cardUpgrade.card = CardUpgradeInfo.card;
                PvPManager.instance.SetWallet(cardUpgrade.wallet);
                for (int i = 0; i < PvPManager.instance.cardCollection.cards.Count; i++)
                {
                    if (cardUpgrade.card.keyname == PvPManager.instance.cardCollection.cards[i].keyname)
                    {
                        iSUpgradedCard = true;
                        PvPManager.instance.cardCollection.cards[i] = cardUpgrade.card;
                        OnTapCardBtn(cardUpgrade.card.keyname, iSUpgradedCard);
                        
                    }
                }
                MyDebug._log(cardUpgrade.card.keyname);
                Card upgradedCard = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(cardUpgrade.card.keyname);
                PlayerInfo p = PvPManager.instance.getPlayerInfoFromKeyName(cardUpgrade.card.keyname);

                AnalyticsEventSystem.instance.PvPEpicCareer_CardUpgrade(PvPManager.instance.gameData.metadata.wallet.coins, PvPManager.instance.gameData.userProfile.stars, EnergySystemHandler.instance.energySystem.availableEnergy, upgradedCard.cardType, upgradedCard.level, p.role);
            }
            else
            {
                // A null response offers a retry through UpgradedApi or closing through
                // OnCrossBtn.
                NoInternetHandler.NoResponseHandler(UpgradedApi, OnCrossBtn,"SERVER RESPONSE ERROR", "OOPS! AN UNEXPECTED ERROR OCCURRED. PLEASE TRY AGAIN LATER!");
            }
        }, (pvpError errCallback) =>
        {
            // Error codes 450 and 452 show the server message and close through OnCrossBtn; other
            // codes only hide the loading screen.
            if (errCallback.errorCode == 450 || errCallback.errorCode == 452)
            {
                NoInternetHandler.ErrorHandler(OnCrossBtn, "", errCallback.errorMsg);
                PvpLoadingScreen.instance.Hide();
                MyDebug._log("IsError" + errCallback.isError);
            }
            else
            {
                PvpLoadingScreen.instance.Hide();
            }
        }));
        yield return 0;
    }

    /// <summary>
    /// Fills the tutorial's specialCard from the collection card with one fixed keyname. If that
    /// card is absent, specialCard is left unchanged.
    /// </summary>
    public void SetFTUECardData()
    {
        for (int j = 0; j < PvPManager.instance.cardCollection.cards.Count; j++)
        {
            if (PvPManager.instance.cardCollection.cards[j].keyname == "ARayudu")
            {
                PlayerInfo q = PvPManager.instance.getPlayerInfoFromCard(PvPManager.instance.cardCollection.cards[j]);
                specialCard.gameObject.SetActive(true);
                CardReward item1 = specialCard;
                Card p = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.cardCollection.cards[j].keyname);
                CardInfo(item1, q, p, isNew);
            }
        }
    }
    #endregion
}
