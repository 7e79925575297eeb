/*
 * Drives the PvP team-building screens: it turns six panels on and off, records the current screen
 * in LoadPvPDashBoardScreen.inst.currentScreen, and gates the player list, the captain step and
 * the save on role-count checks from minMaxCriteria. The player's working choices (selectedCards,
 * selectedBowlerCards, teamCaptain) live in PvPManager.instance. They are compared with
 * gameData.strategy, the last saved team, to decide whether leaving needs a confirmation or a
 * save. A save writes the choices into strategy and sends them through PvPApisHandler.updateTeam,
 * then either adopts the server reply or puts the saved copy back when the screens are hidden.
 * WebRequestConstants holds shared request codes and message texts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton reached through the static instance field; it holds only panel references and
/// flags, and all team data is read from and written to PvPManager.instance.
/// </summary>
public class TeamUIManager : MonoBehaviour
{
    /// <summary>
    /// Panels toggled by this class; all six are hidden in Awake, so each starts closed whatever
    /// the scene left active.
    /// </summary>
    public GameObject _PvPMainPanel;
    public GameObject _PlayerScreen;
    public GameObject _PlayerSelectionListPanel;
    public GameObject _BattingOrderBoardPanel;
    public GameObject _BowlingOrderBoardPanel;
    public GameObject _CaptainSelectionPanel;

    /// <summary>
    /// Set in Awake; if more than one component wakes, the last one to do so wins.
    /// </summary>
    public static TeamUIManager instance;
    public GameObject matchmakingscreen;
    /// <summary>
    /// Set true when returning from the batting order board to the player screen, and false when
    /// opening the captain step or leaving the player screen.
    /// </summary>
    public bool isBackFromBattingOrderScreen = false;

    /// <summary>
    /// Reset before the role checks in EnablePlayerSelectionListPanel and set by whichever role
    /// branch fires, so later warning branches in the same call are skipped.
    /// </summary>
    bool callOnce = false;
    /// <summary>
    /// Cached results of the per-role minMaxCriteria checks, refreshed by
    /// EnablePlayerSelectionListPanel and ShowBattingOrderCard.
    /// </summary>
    bool isWkOK, isBatsmanOk, isBowlerOK, isAllrounderOK, isTeamOK;

    /// <summary>
    /// Filled by isTeamUnchanged and checkUserChangeTeam; isTeamChange, isBowlingChange and
    /// isCaptainChange are true when the value matches the saved strategy, which is why the
    /// analytics calls pass their negations.
    /// </summary>
    bool isUnchanged, isBowlingChange, isTeamChange, isCaptainChange, finalUpdate;

    /// <summary>
    /// Sent to analytics: false when the screens close through HideAllPlayerScreen, true after a
    /// successful save.
    /// </summary>
    bool isDataSave;

    /// <summary>
    /// Copy of gameData.strategy taken before the local choices are written into it; while
    /// isStrategyPending is true this copy is the only record of the saved team, and it is put back
    /// if the save does not complete.
    /// </summary>
    string[] savedTeam, savedBowlingOrder;
    string savedCaptain;
    bool isStrategyPending;

    /// <summary>
    /// goldCount keeps the last result of getGoldCardInPlayerTeam for the analytics call; card and
    /// count are scratch values for that method.
    /// </summary>
    int goldCount;

    Card card;

    int count;
    /// <summary>
    /// Registers the singleton and hides all six panels, so every screen stays closed until a Show
    /// or Enable method opens it.
    /// </summary>
    void Awake()
    {
        instance = this;
        _PvPMainPanel.SetActive(false);
        _PlayerScreen.SetActive(false);
        _PlayerSelectionListPanel.SetActive(false);
        _BattingOrderBoardPanel.SetActive(false);
        _BowlingOrderBoardPanel.SetActive(false);
        _CaptainSelectionPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the player list for a slot of the given role, unless the pick would leave a role under
    /// its minimum. When cardUI.isSelected is true, or fewer than 10 players are chosen, the list
    /// opens with no role check. With 10 or more chosen and cardUI.isSelected false, the list opens
    /// if every role check passes, or if exactly one fails and role names that role. If exactly one
    /// fails for another role, a minimum-count notice is shown instead. When two or more fail, no
    /// branch matches and nothing opens.
    /// </summary>
    public void EnablePlayerSelectionListPanel(string role, CardUI cardUI)
    {
        MyDebug.LogCM("EnablePlayerSelectionListPanel=======");
        // Nothing opens until game data is loaded.
        if (PvPManager.instance.gameData == null)
        {
            return;
        }
        MyDebug.LogCM("create a copy of selectedCards");
        // selectedTempCards is cleared and refilled from selectedCards on every call, so it starts
        // from the current selection.
        PvPManager.instance.selectedTempCards.Clear();
        foreach (string names in PvPManager.instance.selectedCards)
        {
            PvPManager.instance.selectedTempCards.Add(names);
        }

        if (!cardUI.isSelected)
        {
            // Only a pick that could complete the team is checked: e.g. with 10 chosen and only
            // the keeper check failing, the list opens only for a KEEPER slot.
            if (PvPManager.instance.selectedCards.Count >= 10)
            {
                callOnce = false;
                isWkOK = minMaxCriteria.isWicketKeeperOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
                isBatsmanOk = minMaxCriteria.isBatsmanOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
                isBowlerOK = minMaxCriteria.isBowlerOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
                isAllrounderOK = minMaxCriteria.isAllRounderOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));

                if (isWkOK && isBatsmanOk && isBowlerOK && isAllrounderOK)
                {
                    _BattingOrderBoardPanel.SetActive(false);
                    _BowlingOrderBoardPanel.SetActive(false);

                    _PlayerSelectionListPanel.SetActive(true);
                    LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                    CardListScrollView.instance.createCardView(role, cardUI);
                }
                else
                {
                    // Each pair below covers one failing role: the first branch opens the list
                    // when that role is the only failure and matches role, and the second shows
                    // the role's minimum when it is the only failure but role is another. Every
                    // branch needs the other three checks true, so at most one pair can fire.
                    if (!isWkOK && role == "KEEPER" && isBatsmanOk && isBowlerOK && isAllrounderOK)
                    {
                        callOnce = true;
                        _BattingOrderBoardPanel.SetActive(false);
                        _BowlingOrderBoardPanel.SetActive(false);
                        _PlayerSelectionListPanel.SetActive(true);
                        LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                        CardListScrollView.instance.createCardView(role, cardUI);
                    }
                    else if (!callOnce && isBatsmanOk && isBowlerOK && isAllrounderOK)
                    {
                        callOnce = true;
                        string message = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minWicketKeeperCount + " WICKET KEEPER";
                        NotificationMessage.nm.ComeAndShow(message);
                    }


                    if (!isBatsmanOk && isWkOK && isBowlerOK && isAllrounderOK && role == "BATSMAN")
                    {
                        callOnce = true;
                        _BattingOrderBoardPanel.SetActive(false);
                        _BowlingOrderBoardPanel.SetActive(false);
                        _PlayerSelectionListPanel.SetActive(true);
                        LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                        CardListScrollView.instance.createCardView(role, cardUI);
                    }
                    else if (!callOnce && isWkOK && isBowlerOK && isAllrounderOK)
                    {
                        callOnce = true;
                        string message = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minBatsmanCount + " BATSMAN";
                        NotificationMessage.nm.ComeAndShow(message);
                    }


                    // E.g. only the bowler check fails and role is BATSMAN: the keeper and batsman
                    // pairs need isBowlerOK and skip, and this pair's else branch shows the
                    // minimum bowler notice.
                    if (!isBowlerOK && role == "BOWLER" && isBatsmanOk && isAllrounderOK && isWkOK)
                    {
                        callOnce = true;
                        _BattingOrderBoardPanel.SetActive(false);
                        _BowlingOrderBoardPanel.SetActive(false);
                        _PlayerSelectionListPanel.SetActive(true);
                        LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                        CardListScrollView.instance.createCardView(role, cardUI);
                    }
                    else if (!callOnce && isBatsmanOk && isWkOK && isAllrounderOK)
                    {
                        callOnce = true;
                        string message = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minBowlerCount + " BOWLER";
                        NotificationMessage.nm.ComeAndShow(message);
                    }


                    if (!isAllrounderOK && role == "ALL_ROUNDER" && isBatsmanOk && isBowlerOK && isWkOK)
                    {
                        callOnce = true;
                        _BattingOrderBoardPanel.SetActive(false);
                        _BowlingOrderBoardPanel.SetActive(false);
                        _PlayerSelectionListPanel.SetActive(true);
                        LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                        CardListScrollView.instance.createCardView(role, cardUI);
                    }
                    else if (!callOnce && isBatsmanOk && isBowlerOK && isWkOK)
                    {
                        callOnce = true;
                        string message = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minAllRounderCount + " ALLROUNDER";
                        NotificationMessage.nm.ComeAndShow(message);
                    }
                }
            }
            else
            {
                // Fewer than 10 picks: roles are not checked yet, so any slot can be filled.
                _BattingOrderBoardPanel.SetActive(false);
                _BowlingOrderBoardPanel.SetActive(false);
                _PlayerSelectionListPanel.SetActive(true);
                LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
                CardListScrollView.instance.createCardView(role, cardUI);
            }
        }
        else
        {
            // cardUI.isSelected is true: the list opens with no role check.
            _BattingOrderBoardPanel.SetActive(false);
            _BowlingOrderBoardPanel.SetActive(false);
            _PlayerSelectionListPanel.SetActive(true);
            LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCROLLVIEW;
            CardListScrollView.instance.createCardView(role, cardUI);
        }

        // PlayerPrefs.GetString gives an empty string for a missing key, so both first-time flags
        // count as unset until they hold exactly true; in that case, with no saved team, the
        // first-time animation and overlay are turned off as the list opens.
        if (PlayerPrefs.GetString("teamCardFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && 
            PvPManager.instance.gameData.strategy.team == null)
        {
            CardElement.instance.ftueObject.GetComponent<Animator>().enabled = false;
            CardElement.instance.teamScreenFtue.SetActive(false);
        }
        copySelectedCardInTeamList(PvPManager.instance.selectedCards);
    }

    /// <summary>
    /// Only logs the number of key names and changes nothing.
    /// </summary>
    void copySelectedCardInTeamList(List<string> listkeyName)
    {
        MyDebug.LogCM("listkeyName.Length == " + listkeyName.Count);
    }

    /// <summary>
    /// Hides the list and both order boards; the player screen and main panel are left as they are.
    /// </summary>
    public void DisablePlayerSelectionListPanel()
    {
        _BattingOrderBoardPanel.SetActive(false);
        _BowlingOrderBoardPanel.SetActive(false);
        _PlayerSelectionListPanel.SetActive(false);
    }

    /// <summary>
    /// Moves on from picking players: with a team that passes isTeamOk it opens the captain panel
    /// over the player screen and lets PvPCaptainSelection build its cards; otherwise it explains
    /// what is wrong.
    /// </summary>
    public void ShowBattingOrderCard()
    {
        if (minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards)))
        {
            _CaptainSelectionPanel.SetActive(true);
            _BattingOrderBoardPanel.SetActive(false);
            _BowlingOrderBoardPanel.SetActive(false);
            _PlayerSelectionListPanel.SetActive(false);
            _PlayerScreen.SetActive(true);
            isBackFromBattingOrderScreen = false;
            // A captain already chosen in this session is kept; only an empty one is seeded from
            // the saved strategy.
            if (string.IsNullOrEmpty(PvPManager.instance.teamCaptain))
                PvPManager.instance.teamCaptain = PvPManager.instance.gameData.strategy.captain;

            LoadPvPDashBoardScreen.inst.currentScreen = screenName.CAPTAINSELECTION;
            PvPCaptainSelection.instance.InitSelectedPlayerCard();
        }
        else
        {
            isWkOK = minMaxCriteria.isWicketKeeperOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
            isBatsmanOk = minMaxCriteria.isBatsmanOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
            isBowlerOK = minMaxCriteria.isBowlerOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
            isAllrounderOK = minMaxCriteria.isAllRounderOK(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));
            isTeamOK = minMaxCriteria.isTeamOk(PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards));

            // Every role is within limits but the team check still fails, so only the 11-player
            // notice is shown; any role failure instead goes to the general warning popup.
            if (isWkOK && isBatsmanOk && isBowlerOK && isAllrounderOK && !isTeamOK)
            {
                NotificationMessage.nm.ComeAndShow("YOUR TEAM MUST HAVE 11 PLAYERS!");
                return;
            }

            CardElement.instance.EnableWarnningPopup();
        }
    }

    /// <summary>
    /// Opens the bowling order board alone, hiding the player screen, the list and the batting
    /// board, then has BowlingOrder build its order before updating card status.
    /// </summary>
    public void ShowBowlingOrderCard()
    {
        _BattingOrderBoardPanel.SetActive(false);
        _BowlingOrderBoardPanel.SetActive(true);
        _PlayerSelectionListPanel.SetActive(false);
        _PlayerScreen.SetActive(false);
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.BOWLINGORDERSCREEN;
        BowlingOrder.instance.InitBowlingOrder();
        BowlingOrder.instance.updateCardStatus();
    }

    /// <summary>
    /// The flag is set before UpdateTeamCaptain runs, so it is already true during that call.
    /// </summary>
    public void onBackFromBattingOrderScreen()
    {
        isBackFromBattingOrderScreen = true;
        CardElement.instance.UpdateTeamCaptain();
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCREEN;
        _BattingOrderBoardPanel.SetActive(false);
        _PlayerScreen.SetActive(true);
    }

    /// <summary>
    /// Steps back one board: clears BattingOrder's glow state, then swaps the bowling board for the
    /// batting board.
    /// </summary>
    public void onBackFromBowlingOrderScreen()
    {
        BattingOrder.instance.resetEnableGLow();
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.BATTINGORDERSCREEN;
        _BowlingOrderBoardPanel.SetActive(false);
        _BattingOrderBoardPanel.SetActive(true);
    }

    /// <summary>
    /// Leaves team selection. A confirmation is asked when fewer than 11 players are selected, when
    /// the selection differs from the saved team in members or order, or when the captain differs
    /// from the saved one; otherwise the screens close at once. Both ways hide the player screen
    /// and main panel and send the same home screen analytics event with coins, stars and available
    /// energy.
    /// </summary>
    public void onBackFromPlayerScreen()
    {
        if (isUserChangeTeamIncomplete() ||
            !isTeamUnchanged() ||
            PvPManager.instance.teamCaptain != PvPManager.instance.gameData.strategy.captain)
        {
            // QUIT closes the screens without touching the working selection in PvPManager.
            ModalPanel.Instance().Choice("QUITTING WILL DISCARD ALL CHANGES", "QUIT TEAM SELECTION",
                delegate

                {
                    LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
                    isBackFromBattingOrderScreen = false;
                    _PlayerScreen.SetActive(false);
                    _PvPMainPanel.SetActive(false);
                    AnalyticsEventSystem.instance.PvPEpicCareer_Homescreen("Loaded", 
                        PvPManager.instance.gameData.metadata.wallet.coins, PvPManager.instance.gameData.userProfile.stars,
                        EnergySystemHandler.instance.energySystem.availableEnergy,
                        PvPManager.instance.isUserInstallByReferral, false);
                }, delegate

                {
                    // CANCEL only closes the modal; the selection and screens stay as they are.
                    ModalPanel.Instance().ClosePanel();
                }, "QUIT", "CANCEL");
        }
        else
        {
            isBackFromBattingOrderScreen = false;
            LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
            _PlayerScreen.SetActive(false);
            _PvPMainPanel.SetActive(false);
            AnalyticsEventSystem.instance.PvPEpicCareer_Homescreen("Loaded",
                PvPManager.instance.gameData.metadata.wallet.coins, PvPManager.instance.gameData.userProfile.stars,
                EnergySystemHandler.instance.energySystem.availableEnergy,
                PvPManager.instance.isUserInstallByReferral, false);
        }
    }
    /// <summary>
    /// Reports unchanged when there is no saved strategy or team. SequenceEqual is order-sensitive,
    /// so saved [A,B,C] and selected [A,C,B] give false and count as a change.
    /// </summary>
    bool isTeamUnchanged()
    {
        if (!(PvPManager.instance.gameData.strategy != null && PvPManager.instance.gameData.strategy.team != null))
        {
            isUnchanged = true;
        }
        else
        {
            var team = new List<string>(PvPManager.instance.gameData.strategy.team);
            isUnchanged = team.SequenceEqual(PvPManager.instance.selectedCards);           
        }
        return isUnchanged;
    }
    /// <summary>
    /// True only when selectedCards holds fewer than 11 keys.
    /// </summary>
    bool isUserChangeTeamIncomplete()
    {
        if (PvPManager.instance.selectedCards.Count < 11)
        {
            return true;
        }

        return false;

    }
    /// <summary>
    /// Final step from the bowling order board. A save is started when team, bowling order or
    /// captain differ from the saved strategy, when the IsTeamCreatedFTUE pref is exactly false, or
    /// when no captain is saved; otherwise the screens just close. NoInternetHandlerChoice receives
    /// ApiCall, this method again, and HideAllPlayerScreen as its three actions.
    /// </summary>
    public void teamUpdateCallFromBowlingOrderScreen()
    {
        // The result of this first call is discarded; the call in the condition below sets the
        // same flags again.
        checkUserChangeTeam();
        if (!checkUserChangeTeam() || PlayerPrefs.GetString("IsTeamCreatedFTUE") == "false" || PvPManager.instance.gameData.strategy.captain == null)
        {
            NoInternetHandler.NoInternetHandlerChoice(ApiCall, teamUpdateCallFromBowlingOrderScreen, HideAllPlayerScreen,
            WebRequestConstants.no_internet_heading, WebRequestConstants.no_internet_message, true, false);
        }
        else
        {
            HideAllPlayerScreen();  
        }
    }

    /// <summary>
    /// Returns true when nothing needs saving. With no saved strategy or team it returns true and
    /// leaves the three flags as they were. Otherwise the result is true only if team, bowling
    /// order and captain all match. E.g. same team and captain but bowlers [X,Y] saved as [Y,X]
    /// gives isBowlingChange false and a false result.
    /// </summary>
    bool checkUserChangeTeam()
    {
        if (!(PvPManager.instance.gameData.strategy != null && PvPManager.instance.gameData.strategy.team != null))
        {
            finalUpdate = true;
        }
        else
        {
            var team = new List<string>(PvPManager.instance.gameData.strategy.team);
            var bowlingOrder = new List<string>(PvPManager.instance.gameData.strategy.bowlingOrder);

            isTeamChange = team.SequenceEqual(PvPManager.instance.selectedCards);
            isBowlingChange = bowlingOrder.SequenceEqual(PvPManager.instance.selectedBowlerCards);

            isCaptainChange = PvPManager.instance.gameData.strategy.captain == PvPManager.instance.teamCaptain;
            finalUpdate = isTeamChange && isBowlingChange && isCaptainChange;
        }
        return finalUpdate;
    }
    /// <summary>
    /// Starts the save coroutine; this is the first action handed to NoInternetHandlerChoice.
    /// </summary>
    private void ApiCall()
    {
        StartCoroutine(setCardCollection());
    }

    /// <summary>
    /// Undoes the local write made by setCardCollection; does nothing once the save succeeded or
    /// when nothing was written, because isStrategyPending is then false.
    /// </summary>
    private void restoreStrategy()
    {
        if (!isStrategyPending) return;
        PvPManager.instance.gameData.strategy.bowlingOrder = savedBowlingOrder;
        PvPManager.instance.gameData.strategy.team = savedTeam;
        PvPManager.instance.gameData.strategy.captain = savedCaptain;
        isStrategyPending = false;
    }

    IEnumerator setCardCollection()
    {
        // The local choices are written into gameData.strategy before the request, because
        // updateTeam sends that object. On success it is replaced by the server's response; if the
        // user leaves the screen after a failed save, the last saved one is put back.
        if (!isStrategyPending)
        {
            // The copy is taken only when none is pending, so a retry after a failed save keeps
            // the server's team. E.g. the first call copies T0 and writes T1; a retry finds
            // isStrategyPending true, so T0 stays the copy.
            savedBowlingOrder = PvPManager.instance.gameData.strategy.bowlingOrder;
            savedTeam = PvPManager.instance.gameData.strategy.team;
            savedCaptain = PvPManager.instance.gameData.strategy.captain;
            isStrategyPending = true;
        }
        PvPManager.instance.gameData.strategy.bowlingOrder = PvPManager.instance.selectedBowlerCards.ToArray();
        PvPManager.instance.gameData.strategy.team = PvPManager.instance.selectedCards.ToArray();
        PvPManager.instance.gameData.strategy.captain = PvPManager.instance.teamCaptain;
        // The request starts before the single yield, so it is sent during the call that starts
        // this coroutine.
        teamupdateCall();

        yield return 0;
    }

    /// <summary>
    /// Sends gameData.strategy, which already holds the local choices, with the player's id and
    /// access token.
    /// </summary>
    void teamupdateCall()
    {
        StartCoroutine(PvPApisHandler.instance.updateTeam(PvPManager.instance.gameData.strategy, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token,
             callback =>

             {
                 // A null reply is handled as a server error: the retry resends the same strategy,
                 // and the cancel path restores the saved copy through HideAllPlayerScreen.
                 if (callback == null)
                 {
                     NoInternetHandler.NoResponseHandler(teamupdateCall, HideAllPlayerScreen, "SERVER RESPONSE ERROR", "OOPS! AN UNEXPECTED ERROR OCCURRED. PLEASE TRY AGAIN LATER!");
                     return;
                 }
                 PvPManager.instance.gameData.userProfile.teamSkillPoints = callback.teamSkillPoints;

                 // The server reply becomes the saved strategy and pending is cleared, so a later
                 // HideAllPlayerScreen cannot roll it back; FTUE reads strategy.team, so it must
                 // run after this replacement.
                 PvPManager.instance.gameData.strategy = callback;
                 isStrategyPending = false;
                 // The player's own team cards are rebuilt from selectedCards and set up before
                 // the closing notice starts.
                 string[] names = PvPManager.instance.selectedCards.ToArray();
                 PvPManager.instance.yourTeamCards = PvPManager.instance.getPlayerCardsFromKeynameFromCardCollection(names);
                 PvPManager.instance.setupYourTeam();
                 StartCoroutine(teamUpdateNotification());
                FTUE();

             }, error =>

             {
                 if (error.isError == true)
                 {
                     // Codes 460 to 462 inclusive get an error dialog whose close hides the
                     // screens and restores the saved strategy. The loading screen is hidden for
                     // any error; with other codes the screens stay open and the strategy stays
                     // pending.
                     if (error.errorCode >= 460 && error.errorCode <= 462)
                     {
                         PvpLoadingScreen.instance.Hide();
                         NoInternetHandler.ErrorHandler(HideAllPlayerScreen, error.errorMsg, "UNABLE TO UPDATE RECORD AT THE MOMENT. TRY AGAIN LATER!");
                     }

                     PvpLoadingScreen.instance.Hide();
                 }
             }));
    }

    /// <summary>
    /// Closes every team screen after a cancel or failure. restoreStrategy runs first, so the saved
    /// strategy is back before the screens close. The analytics event then reports isDataSave false
    /// with gold and non-gold counts of the selection: 11 selected with 3 gold gives 3 and 8.
    /// </summary>
    void HideAllPlayerScreen()
    {
        restoreStrategy();
        PvpLoadingScreen.instance.Hide();
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
        _PlayerScreen.SetActive(false);
        _PvPMainPanel.SetActive(false);
        _BowlingOrderBoardPanel.SetActive(false);
        _BattingOrderBoardPanel.SetActive(false);

        goldCount = getGoldCardInPlayerTeam();
        isDataSave = false;
        AnalyticsEventSystem.instance.PvPEpicCareer_TeamCreation(!isTeamChange, !isCaptainChange, !isTeamChange, !isBowlingChange,
             isDataSave, goldCount, PvPManager.instance.selectedCards.Count - goldCount);

    }

    /// <summary>
    /// Success path: shows the notice, waits one second, then closes the same screens as
    /// HideAllPlayerScreen without restoring, since pending is already cleared, and reports
    /// isDataSave true.
    /// </summary>
    IEnumerator teamUpdateNotification()
    {
        NotificationMessage.nm.ComeAndShow("YOU HAVE SUCCESSFULLY CREATED YOUR DREAM TEAM!");
        yield return new WaitForSeconds(1f);
        PvpLoadingScreen.instance.Hide();
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
        _PlayerScreen.SetActive(false);
        _PvPMainPanel.SetActive(false);
        _BowlingOrderBoardPanel.SetActive(false);
        _BattingOrderBoardPanel.SetActive(false);

        goldCount = getGoldCardInPlayerTeam();
        isDataSave = true;
        AnalyticsEventSystem.instance.PvPEpicCareer_TeamCreation(!isTeamChange, !isCaptainChange, !isTeamChange, !isBowlingChange,
            isDataSave, goldCount, PvPManager.instance.selectedCards.Count - goldCount);
    }

    /// <summary>
    /// Counts selected cards whose cardType is exactly gold, looking each key up in the card
    /// collection; an empty selection gives 0.
    /// </summary>
    int getGoldCardInPlayerTeam()
    {
        count = 0;
        for (int i = 0; i < PvPManager.instance.selectedCards.Count; i++)
        {
            card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(PvPManager.instance.selectedCards[i]);
            if (card.cardType == "gold")
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Runs after a successful save. Only when the saved team has 11 keys and IsTeamCreatedFTUE is
    /// exactly false does it mark team creation done, save prefs and move the first-time guide on.
    /// Dashboard element 6 stops animating and is reset to unit scale, element 5 becomes the only
    /// interactable element and starts animating, and IsMatchmakingdFTUE is set to false.
    /// </summary>
    public void FTUE()
    {
        if (PvPManager.instance.gameData.strategy.team.Length == 11 && PlayerPrefs.GetString("IsTeamCreatedFTUE") == "false")
        {
            PlayerPrefs.SetString("IsTeamCreatedFTUE", "true");
            PvPManager.instance.SavePrefs();
            LoadPvPDashBoardScreen.inst.matchmakingBgFtue.SetActive(true);
            LoadPvPDashBoardScreen.inst.matchmakingBgFtue.transform.SetAsLastSibling();
            LoadPvPDashBoardScreen.inst.teamCreationBgFtue.SetActive(false);
            LoadPvPDashBoardScreen.inst.dashBoardScreen[6].GetComponent<Animator>().enabled = false;
            LoadPvPDashBoardScreen.inst.dashBoardScreen[6].transform.localScale = Vector3.one;

            for (int i = 0; i < LoadPvPDashBoardScreen.inst.dashBoardScreen.Length; i++)
            {
                if (i == 5)
                {
                    Debug.Log("here");
                    LoadPvPDashBoardScreen.inst.dashBoardScreen[i].interactable = true;
                    LoadPvPDashBoardScreen.inst.dashBoardScreen[i].GetComponent<Animator>().enabled = true;
                    PlayerPrefs.SetString("IsMatchmakingdFTUE", "false");
                    // The background and then element 5 go to the end of their sibling order, so
                    // if they share a parent, element 5 is drawn over the background.
                    LoadPvPDashBoardScreen.inst.matchmakingBgFtue.transform.SetAsLastSibling();
                    LoadPvPDashBoardScreen.inst.dashBoardScreen[5].transform.SetAsLastSibling();
                }
                else
                {

                    // Every other element, including 6, is made non-interactable.
                    LoadPvPDashBoardScreen.inst.dashBoardScreen[i].interactable = false;
                }
            }
        }
    }
}

/// <summary>
/// Static request codes, plus headings and messages for network, server and code-entry outcomes;
/// the no-internet pair is used by teamUpdateCallFromBowlingOrderScreen.
/// </summary>
public class WebRequestConstants : MonoBehaviour
{
    public static int invalid_Request_Data = 201;
    public static int invalid_Response_JSON_Data = 201;
    public static int null_Or_Empty_Response_Data = 403;
    public static int valid_response = 401;
    public static long network_or_server_error_code = 1001;

    public static string server_error_msg = "Something went wrong. Please try again later.";

    public static string server_error_heading = "OOPS!";

    public static string server_error_tag = "Server_Error";

    public static string network_error_tag = "Network_Error";

    public static string upi_verification_failed_msg = "UPI Verification couldn't be completed. Please try again after sometime.";

    public static string upi_verification_failed_heading = "Request Timed Out";

    public static string network_or_server_retry_msg = "Something went wrong. Please try again.";

    public static string network_or_server_retry_heading = "Network Error";

    public static string no_internet_heading = "NO INTERNET DETECTED";

    public static string no_internet_message = "You are not connected to the internet.\nCheck your network settings & try again.";

    public static string used_code_heading = "CODE ALREADY USED";

    /// <summary>
    /// The size tags are Unity rich text and enlarge the first line when the message is shown in a
    /// rich-text field.
    /// </summary>
    public static string used_code_message = "<size=24>Sorry,</size>\n\nbut the code you are trying to use has already been used.\n\nPlease check the code and try again.";

    public static string invalid_code_heading = "INVALID CODE";

    public static string invalid_code_message = "<size=24>Sorry,</size>\n\nbut the code you are trying to use is invalid.\n\nPlease check the code and try again.";

    public static string returning_code_heading = "RETURNING PLAYER";

    public static string returning_code_message = "<size=24>Welcome back!</size>\n\nSeems like you have already unlocked \nepic cash league Before.\n\nWould you like to enter?";

    public static string NotMember_code_heading = "Not A Member Yet?";

    public static string NotMember_code_message = "<size=24>Sorry,</size>\n\nYou need an Access Code to join.\n\nFollow our official page and get it now.";

    /// <summary>
    /// Parses s as an int and returns 0 when parsing fails: "42" gives 42, while "abc", an empty
    /// string or null give 0, so a real 0 cannot be told apart from a failure.
    /// </summary>
    public static int toInt(string s)
    {
        int n = 0;
        int.TryParse(s, out n);
        return n;
    }

}
