/*
 * Drives a team-selection screen made of role-slotted player cards. The chosen players live in
 * PvPManager.instance.selectedCards as key names, with bowlers and all-rounders also copied to
 * selectedBowlerCards. setCard places a player in the first free CardUI slot whose parent
 * PvPCardRole role matches theirs, then refreshes the per-role labels, the total label and the
 * slot visuals, with green or red decided by minMaxCriteria. On enable, after a short delay, it
 * either rebuilds the team from saved server strategy data or resets the slots, and it runs a
 * first-time tutorial flow gated by PlayerPrefs flags. The static instance is set in Awake, and
 * several methods reach fields through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardElement : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so with more than one CardElement the last one to wake is the one other code
    /// reaches.
    /// </summary>
    public static CardElement instance;

    public Button NextBttn;
    public Text totalSelectedPlayer;

    /// <summary>
    /// Slots on the screen. A slot's parent must carry a PvPCardRole, whose playerRole decides
    /// which players setCard may put there, and isSelected marks a slot as filled.
    /// </summary>
    public CardUI[] totalCards;

    /// <summary>
    /// Per-role counters. This class only zeroes them (ResetCardData, ResetCardData2,
    /// changeDefaultName) and displays them; it never increments them itself.
    /// </summary>
    [Header("Card Selected Count")]
    public int wicketKeeperCount;

    public int batsmanCount;

    public int bowlerCount;

    public int allRounderCount;

    [Header("Max Card per category")]
    public int maxWicketKeeperCount;

    public int maxBatsmanCount;

    public int maxBowlerCount;

    public int maxAllRounderCount;

    [Header("Max Card per category")]
    public int minWicketKeeperCount;

    public int minBatsmanCount;

    public int minBowlerCount;

    public int minAllRounderCount;

    [Header("Card Count Text")]
    public Text wicketKeeperText;
    public Text batsmanText;
    public Text bowlerText;
    public Text allRounderText;

    [Header("Card Max Count Text")]
    public Text wicketKeeperMaxText;
    public Text batsmanMaxText;
    public Text bowlerMaxText;
    public Text allRounderMaxText;

    [Header("Validation image")]

    public Image wkErrorImg;
    public Image batsmanErrorImg;
    public Image bowlerErrorImg;
    public Image allrounderErrorImg;

    [Header("Validation Text")]

    public Text wkErrorText;
    public Text batsmanErrorText;
    public Text bowlerErrorText;
    public Text allRounderErrorText;

    [Header("FTUE Object")]
    public GameObject teamScreenFtue;
    public GameObject ftueObject;
    public GameObject ftueObject2;
    public GameObject backObject;

    /// <summary>
    /// Optional mirror of the selected-player count on the tutorial back object; every write to it
    /// checks it for null first.
    /// </summary>
    public Text backObjectSelectedPlayer;

    // validation bool variable
    bool isWK;
    bool isBatsman;
    bool isBowler;
    bool isAllrounder;

    // player info data array
    PlayerInfo[] pInfo;

    private PlayerInfo[] pInfoData;
    private void OnDisable()
    {
    }
    #region Unity Lyficecycle

    /// <summary>
    /// Coming back from the batting order screen leaves the slots exactly as they were; any other
    /// enable rebuilds them through CardInit.
    /// </summary>
    private void OnEnable()
    {

        if (!TeamUIManager.instance.isBackFromBattingOrderScreen)
        {
            StartCoroutine(CardInit());
        }

    }

    private void Awake()
    {
        instance = this;
    }
    #endregion

    /// <summary>
    /// Defers the first read of PvPManager state by 0.02 seconds of scaled time, then picks one of
    /// three paths: rebuild from the server team, reset the slots, or start the tutorial.
    /// </summary>
    private IEnumerator CardInit()
    {
        yield return new WaitForSeconds(.02f);
        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;
        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        if (PvPManager.instance.gameData != null && PvPManager.instance.gameData.strategy.team != null)
        {
            // Only a stored team of exactly 11 entries is rebuilt. For example, 10 entries fall
            // through to updateDefaultCardName, which empties every slot.
            if (PvPManager.instance.gameData.strategy.team.Length > 0 && PvPManager.instance.gameData.strategy.team.Length == 11)
            {
                loadTeamFromSeverData();
            }
            else
            {
                updateDefaultCardName();
            }
            // When server team data exists, the tutorial is hidden whichever branch ran above.
            teamScreenFtue.SetActive(false);
            backObject.SetActive(false);
            ftueObject.GetComponent<Animator>().enabled = false;
        }
        else
        {
            // The tutorial starts only if neither flag has been saved as "true" and there is no
            // stored team. DisableFtueObject2 saves "teamCardFtue" as "true", which stops later
            // enables from entering here.
            if (PlayerPrefs.GetString("teamCardFtue") !="true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
            {
                MyDebug.LogCM("Team selection FTUE start==============================");
                backObject.SetActive(true);
                teamScreenFtue.SetActive(true);
                ftueObject.GetComponent<Animator>().enabled = true;
                // Refreshes the role labels and colours so the tutorial opens with current counts.
                instance.UpdatePlayerSelectedCount();

                if (instance.backObjectSelectedPlayer != null)
                {
                    instance.backObjectSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();
                }
            }
            else
            {
                backObject.SetActive(false);
                ftueObject.GetComponent<Animator>().enabled = false;

            }

            // Only the exact stored string "false" triggers the reset; a missing key or any other
            // value leaves the slots as they are.
            if (PlayerPrefs.GetString("IsTeamCreatedFTUE") == "false")
            {
                updateDefaultCardName();
            }
        }

    }

    /// <summary>
    /// Empties each slot through changeDefaultName. When there is no stored team, that call also
    /// clears the selection lists and refreshes the labels once per slot.
    /// </summary>
    private void updateDefaultCardName()
    {
        for (int i = 0; i < totalCards.Length; i++)
        {
            changeDefaultName(totalCards[i]);
        }
    }


    /// <summary>
    /// Rebuilds a PlayerInfo array from the selected key names, writes each role counter coloured
    /// by its minMaxCriteria check, writes the "/max" labels, refreshes the validation flags, and
    /// finally writes and colours the total.
    /// </summary>
    public void UpdatePlayerSelectedCount(PlayerInfo pInfo)
    {
        pInfoData = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);
        wicketKeeperText.text = wicketKeeperCount.ToString();
        updateTextColor(minMaxCriteria.isWicketKeeperOK(pInfoData), wicketKeeperText);

        batsmanText.text = batsmanCount.ToString();
        updateTextColor(minMaxCriteria.isBatsmanOK(pInfoData), batsmanText);

        bowlerText.text = bowlerCount.ToString();
        updateTextColor(minMaxCriteria.isBowlerOK(pInfoData), bowlerText);

        allRounderText.text = allRounderCount.ToString();
        updateTextColor(minMaxCriteria.isAllRounderOK(pInfoData), allRounderText);

        wicketKeeperMaxText.text = "/" + maxWicketKeeperCount.ToString();
        batsmanMaxText.text = "/" + maxBatsmanCount.ToString();
        bowlerMaxText.text = "/" + maxBowlerCount.ToString();
        allRounderMaxText.text = "/" + maxAllRounderCount.ToString();

        validateSquad();
        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }
    }
    /// <summary>
    /// Same refresh as the overload above, followed by a log of the selection size. CardInit and
    /// changeDefaultName use this form.
    /// </summary>
    public void UpdatePlayerSelectedCount()
    {
        pInfoData = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);
        wicketKeeperText.text = wicketKeeperCount.ToString();
        updateTextColor(minMaxCriteria.isWicketKeeperOK(pInfoData), wicketKeeperText);

        batsmanText.text = batsmanCount.ToString();
        updateTextColor(minMaxCriteria.isBatsmanOK(pInfoData), batsmanText);

        bowlerText.text = bowlerCount.ToString();
        updateTextColor(minMaxCriteria.isBowlerOK(pInfoData), bowlerText);

        allRounderText.text = allRounderCount.ToString();
        updateTextColor(minMaxCriteria.isAllRounderOK(pInfoData), allRounderText);

        wicketKeeperMaxText.text = "/" + maxWicketKeeperCount.ToString();
        batsmanMaxText.text = "/" + maxBatsmanCount.ToString();
        bowlerMaxText.text = "/" + maxBowlerCount.ToString();
        allRounderMaxText.text = "/" + maxAllRounderCount.ToString();

        validateSquad();

        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;
        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        MyDebug.LogCM("UpdatePlayerSelectedCount" + PvPManager.instance.selectedCards.Count);
    }

    /// <summary>
    /// Green when the check passes, red otherwise. Every count label on this screen is coloured
    /// through this method.
    /// </summary>
    public void updateTextColor(bool isTeamOk, Text text)
    {
        if (isTeamOk)
        {
            text.color = Color.green;
        }
        else
        {
            text.color = Color.red;
        }
    }

    /// <summary>
    /// Order matters here. ResetCardData empties the slots and selection lists first. The captain
    /// is then copied from the server strategy before any card is placed, so setCardUI can append
    /// "(C)" to the captain's slot while it fills it. The cards themselves come from yourTeamCards.
    /// </summary>
    public void loadTeamFromSeverData()
    {
        ResetCardData();
        PvPManager.instance.teamCaptain = PvPManager.instance.gameData.strategy.captain;

        MyDebug.LogCM("PvPManager.instance.teamCaptain  :: " + PvPManager.instance.teamCaptain);
        MyDebug.LogCM("PvPManager.instance.gameData.strategy.captain  :: " + PvPManager.instance.gameData.strategy.captain);

        for (int i = 0; i < PvPManager.instance.yourTeamCards.Length; i++)
        {
            setCard(PvPManager.instance.yourTeamCards[i]);
        }

        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;

        }

    }

    public void loadTeamFromSelectedCardData()
    {
        ResetCardData();
        for (int i = 0; i < PvPManager.instance.selectedCards.Count; i++)
        {
            Card card;
            card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.selectedCards[i]);
            PvPManager.instance.getPlayerInfoFromCard(card);
            setCard(card);
        }

        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;

        }

    }

    /// <summary>
    /// Adds the given key names on top of the current selection without resetting first. Each card
    /// goes through setCard, so a player whose role has no free slot is skipped silently.
    /// </summary>
    public void loadTeamData(List<string> cardList)
    {
        string[] cards = cardList.ToArray();
        Card[] temp;

        temp = PvPManager.instance.getPlayerCardsFromKeynameFromCardCollection(cards);

        for (int i = 0; i < temp.Length; i++)
        {
            PvPManager.instance.getPlayerInfoFromCard(temp[i]);
            setCard(temp[i]);
        }
        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        // Re-run after all cards are placed so that, with 11 selected, the remaining empty slots
        // switch to the ghost look.
        updateCardsStatus();
    }

    /// <summary>
    /// Returns every slot to its empty look, then clears both PvPManager selection lists and the
    /// role counters, then hides all warnings.
    /// </summary>
    public void ResetCardData()
    {
        for (int i = 0; i < totalCards.Length; i++)
        {
            totalCards[i].isSelected = false;
            totalCards[i].selectBttn.sprite = CardUI.instance.addBttn;
            totalCards[i].cardType.sprite = CardUI.instance.silverStrip;
            totalCards[i].tShirt.sprite = CardUI.instance.defaultTShirt;
            totalCards[i].playerName.text = "NAME";

        }

        // The total label and its colour are written from the selection as it stands before the
        // Clear calls below.
        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        PvPManager.instance.selectedCards.Clear();
        PvPManager.instance.selectedBowlerCards.Clear();

        wicketKeeperCount = 0;
        batsmanCount = 0;
        bowlerCount = 0;
        allRounderCount = 0;

        DisableWarnningPopup();

    }

    /// <summary>
    /// Same slot, counter and warning reset as ResetCardData, except that PvPManager.selectedCards
    /// and selectedBowlerCards are left intact. Only the screen and counters are cleared.
    /// </summary>
    public void ResetCardData2()
    {
        for (int i = 0; i < totalCards.Length; i++)
        {
            totalCards[i].isSelected = false;
            totalCards[i].selectBttn.sprite = CardUI.instance.addBttn;
            totalCards[i].cardType.sprite = CardUI.instance.silverStrip;
            totalCards[i].tShirt.sprite = CardUI.instance.defaultTShirt;
            totalCards[i].playerName.text = "NAME";

        }

        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;

        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        wicketKeeperCount = 0;
        batsmanCount = 0;
        bowlerCount = 0;
        allRounderCount = 0;

        DisableWarnningPopup();

    }


    /// <summary>
    /// Scans the slots in array order for the first unfilled one whose parent role string equals
    /// pInfo.role. For example, a "BOWLER" with bowler slots 0 and 1 filled and slot 2 free lands
    /// in slot 2. If no slot matches, nothing changes and the player is not added to the selection.
    /// </summary>
    private void setCard(Card card)
    {
        MyDebug.LogCM("setCard=======");
        PlayerInfo pInfo = PvPManager.instance.getPlayerInfoFromCard(card);

        for (int i = 0; i < totalCards.Length; i++)
        {
            if (pInfo.role == totalCards[i].gameObject.transform.parent.GetComponent<PvPCardRole>().playerRole && totalCards[i].isSelected == false)
            {

                setCardUI(totalCards[i], pInfo);
                CardUI.instance.updatePlayerCountOnSelect(pInfo.role);

                // UpdateSelectedCard writes the total label before it adds the key, so the next
                // call is what brings the total label up to the new count.
                UpdateSelectedCard(pInfo);
                UpdatePlayerSelectedCount(pInfo);
                // Runs after the key is added, so placing the 11th player ghosts the remaining
                // empty slots.
                updateCardsStatus();
                UpdateTeamCaptain();
                return;
            }
        }
    }

    /// <summary>
    /// Adds the player's key name to selectedCards, and also to selectedBowlerCards when the role
    /// is "BOWLER" or "ALL_ROUNDER". The labels written at the top still reflect the selection
    /// before the addition.
    /// </summary>
    public void UpdateSelectedCard(PlayerInfo pInfo)
    {
        totalSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();

        if (backObjectSelectedPlayer != null)
        {
            backObjectSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();
        }

        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            totalSelectedPlayer.color = Color.green;
        }
        else
        {
            totalSelectedPlayer.color = Color.red;
        }

        // A key name already in selectedCards is not added again, and no bowler entry is added for
        // it either.
        if (!PvPManager.instance.selectedCards.Contains(pInfo.keyName))
        {
            PvPManager.instance.selectedCards.Add(pInfo.keyName);
            if (pInfo.role == "BOWLER" || pInfo.role == "ALL_ROUNDER")
            {
                if (!PvPManager.instance.selectedBowlerCards.Contains(pInfo.keyName))
                {
                    PvPManager.instance.selectedBowlerCards.Add(pInfo.keyName);
                }
            }
        }
    }

    /// <summary>
    /// Fills a slot's visuals from the player's card. Only the exact cardType "gold" gets the gold
    /// strip and gold shirt; any other value gets silver and the common shirt. The key name and
    /// role are stored on the slot so UpdateTeamCaptain can later look the player up again. A null
    /// slot is ignored.
    /// </summary>
    private void setCardUI(CardUI cardUI, PlayerInfo pInfo)
    {

        if (cardUI!=null)
        {
            Card card;
            card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(pInfo.keyName);

            //new strip changes,
            cardUI.GetComponent<CardUI>().isSelected = true;
            // Overwritten in both branches below; the final shirt depends on the card type.
            cardUI.GetComponent<CardUI>().tShirt.sprite = CardUI.instance.selectedTShirtGold;

            if (card.cardType == "gold")
            {
                cardUI.GetComponent<CardUI>().cardType.sprite = CardUI.instance.goldStrip;
                cardUI.GetComponent<CardUI>().tShirt.sprite = CardUI.instance.selectedTShirtGold;
               
            }
            else
            {
                cardUI.GetComponent<CardUI>().cardType.sprite = CardUI.instance.silverStrip;
                cardUI.GetComponent<CardUI>().tShirt.sprite = CardUI.instance.selectedTShirtCommon;
            }
                

            cardUI.GetComponent<CardUI>().selectBttn.sprite = CardUI.instance.removeBttn;
            // The captain is matched by key name and marked by appending "(C)" to the upper-cased
            // full name.
            if (PvPManager.instance.teamCaptain == pInfo.keyName)
            {
                cardUI.GetComponent<CardUI>().playerName.text = pInfo.fullName.ToUpper() + "(C)";
            }
            else
            {
                cardUI.GetComponent<CardUI>().playerName.text = pInfo.fullName.ToUpper();
            }

            cardUI.GetComponent<CardUI>().keyName = pInfo.keyName;
            cardUI.GetComponent<CardUI>().playerRole = pInfo.role;
        }
        
    }

    /// <summary>
    /// Relabels every filled slot from its stored key name, so after teamCaptain changes, calling
    /// this moves the "(C)" marker to the new captain.
    /// </summary>
    public void UpdateTeamCaptain()
    {
        for (int i = 0; i < CardElement.instance.totalCards.Length; i++)
        {
            if (instance.totalCards[i].isSelected)
            {
                PlayerInfo pInfo = PvPManager.instance.getPlayerInfoFromKeyName(instance.totalCards[i].keyName);
                UpdateCaptainStatus(pInfo, instance.totalCards[i]);
            }
            else
            {
                Debug.Log("card is not selected====   ");
            }


        }
    }

    private void UpdateCaptainStatus(PlayerInfo pInfo, CardUI cardUI)
    {
        if (PvPManager.instance.teamCaptain == pInfo.keyName)
        {
            cardUI.GetComponent<CardUI>().playerName.text = pInfo.fullName.ToUpper() + "(C)";
        }
        else
        {
            cardUI.GetComponent<CardUI>().playerName.text = pInfo.fullName.ToUpper();
        }
        MyDebug.LogCM("PvPManager.instance.teamCaptain :" + PvPManager.instance.teamCaptain);
    }

    /// <summary>
    /// Restyles empty slots only and leaves filled ones untouched. Above 10 selected (the 11th
    /// pick), empty slots get the deselected ghost shirt and "NAME". Otherwise they get the default
    /// shirt with an interactable plus button.
    /// </summary>
    public void updateCardsStatus()
    {
        if (totalCards.Length > 0)
        {
            for (int i = 0; i < totalCards.Length; i++)
            {
                if (PvPManager.instance.selectedCards.Count > 10)
                {
                    if (totalCards[i].isSelected == false)
                    {
                        changeCardStatusGhost(totalCards[i]);
                    }
                }
                else
                {
                    if (totalCards[i].isSelected == false)
                    {
                        changeCardUpdateStatusDefault(totalCards[i]);
                    }
                }
            }
        }
        else
        {
            Debug.Log("===== Total Cards List empty updateCardsStatus()");
        }
    }

    /// <summary>
    /// Recomputes the four role flags from the current selection.
    /// </summary>
    public void validateSquad()
    {
        pInfo = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);
        isWK = minMaxCriteria.isWicketKeeperOK(pInfo);
        isBatsman = minMaxCriteria.isBatsmanOK(pInfo);
        isBowler = minMaxCriteria.isBowlerOK(pInfo);
        isAllrounder = minMaxCriteria.isAllRounderOK(pInfo);
    }
    /// <summary>
    /// Turns on the marker for each failing role but never turns any off. A role that has since
    /// become valid keeps its marker until DisableWarnningPopup runs.
    /// </summary>
    public void EnableWarnningPopup()
    {
        pInfo = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);

        if (!minMaxCriteria.isWicketKeeperOK(pInfo))
        {
            wkErrorImg.enabled = true;
            wkErrorText.enabled = true;
        }
        if (!minMaxCriteria.isBatsmanOK(pInfo))
        {
            batsmanErrorImg.enabled = true;
            batsmanErrorText.enabled = true;
        }
        if (!minMaxCriteria.isBowlerOK(pInfo))
        {
            bowlerErrorImg.enabled = true;
            bowlerErrorText.enabled = true;
        }
        if (!minMaxCriteria.isAllRounderOK(pInfo))
        {
            allrounderErrorImg.enabled = true;
            allRounderErrorText.enabled = true;
        }
    }

    /// <summary>
    /// Hides every role warning. ResetCardData and ResetCardData2 call this, so a reset always
    /// starts with no warnings shown.
    /// </summary>
    public void DisableWarnningPopup()
    {
        wkErrorImg.enabled = false;
        batsmanErrorImg.enabled = false;
        bowlerErrorImg.enabled = false;
        allrounderErrorImg.enabled = false;

        wkErrorText.enabled = false;
        batsmanErrorText.enabled = false;
        bowlerErrorText.enabled = false;
        allRounderErrorText.enabled = false;
    }

    /// <summary>
    /// Empty-slot look below the 11-player limit: the default shirt at full opacity and an
    /// interactable plus button. The name text is not touched.
    /// </summary>
    private void changeCardUpdateStatusDefault(CardUI cardUI)
    {
        cardUI.tShirt.sprite = CardUI.instance.defaultTShirt;
        cardUI.plusImage.interactable = true;
        cardUI.tShirt.color = new Color(1f, 1f, 1f, 1f);
    }
    /// <summary>
    /// Empty-slot look at the limit. It resets the name and swaps in the deselected shirt but does
    /// not change the plus button's interactable state.
    /// </summary>
    private void changeCardStatusGhost(CardUI cardUI)
    {
        cardUI.playerName.text = "NAME";
        cardUI.tShirt.sprite = CardUI.instance.deSelectedTShirt;
        cardUI.tShirt.color = new Color(1f, 1f, 1f, 1f);
    }
    /// <summary>
    /// Empties one slot and zeroes all four role counters. The counters are zeroed on every call
    /// even though they are shared by all slots.
    /// </summary>
    private void changeDefaultName(CardUI cardUI)
    {
        cardUI.tShirt.sprite = CardUI.instance.defaultTShirt;
        cardUI.tShirt.color = new Color(1f, 1f, 1f, 1f);
        wicketKeeperCount =0;
        batsmanCount = 0;
        bowlerCount = 0;
        allRounderCount = 0;
        cardUI.plusImage.interactable = true;
        cardUI.isSelected = false;
        cardUI.playerName.text = "NAME";
        cardUI.cardType.sprite = CardUI.instance.silverStrip;

        // With no stored server team, the whole selection is also discarded and the labels are
        // refreshed, so the counters and lists agree with the now-empty slots.
        if (PvPManager.instance.gameData.strategy.team == null)
        {
            instance.batsmanCount = 0;
            instance.bowlerCount = 0;
            instance.wicketKeeperCount = 0;
            instance.allRounderCount = 0;
            PvPManager.instance.selectedCards.Clear();
            PvPManager.instance.selectedBowlerCards.Clear();
            UpdatePlayerSelectedCount();

            if (instance.backObjectSelectedPlayer != null)
            {
                instance.backObjectSelectedPlayer.text = PvPManager.instance.selectedCards.Count.ToString();
            }
        }
    }

    /// <summary>
    /// Moves the tutorial from its second step to the first object and hides the back object, under
    /// the same conditions that start the tutorial in CardInit. It then saves "teamCardFtue" as
    /// "true" through PvPManager.SavePrefs, so later enables skip the tutorial.
    /// </summary>
    public void DisableFtueObject2()
    {

        if (PlayerPrefs.GetString("teamCardFtue") !="true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
        {
            ftueObject2.SetActive(false);
            ftueObject.SetActive(true);

            backObject.SetActive(false);
            PlayerPrefs.SetString("teamCardFtue", "true");
            PvPManager.instance.SavePrefs();
        }
    }
}
