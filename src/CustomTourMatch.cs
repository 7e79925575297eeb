/*
 * Drives one card in the custom tour match list. It shows the card's state and, when clicked,
 * starts, resumes or restarts that match. CustomTourMatchSelection fills in the state flags before
 * Start runs refreshUI, which picks the card's look from them. A click on an unlocked, unstarted
 * match opens the squad screen, whose callback leads to loadToGameScene; a click on an active
 * match goes straight there. loadToGameScene either offers the saved game or calls loadGame.
 * loadGame copies the selected series settings into Match.mmd, marks the match active and loads
 * the game scene, and eventCalls sends the start analytics once per card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomTourMatch : MonoBehaviour
{
    public Image userTeamImage;
    public Image matchTeamImage;
    public Text userTeamText;
    public Text matchTeamText;
    public Text titleText;
    public Text statusText;

    /// <summary>
    /// State flags set by the list builder. refreshUI reads them with completed ahead of active and
    /// active ahead of unlocked; a card with none of them set shows as locked.
    /// </summary>
    public bool isMatchUnlocked;
    public bool isMatchActive;
    public bool isMatchCompleted;
    public bool isMatchTie;
    /// <summary>
    /// Read only when isMatchCompleted is true. A completed card with neither isMatchWon nor
    /// isMatchTie set shows as lost.
    /// </summary>
    public bool isMatchWon;
    public string momPLayerName;
    public int momPoints;

    /// <summary>
    /// Applied to the trophy, bottom bar and cup images of the winning card when the series is
    /// lost.
    /// </summary>
    public Material loseMat;

    public Button btn;

    /// <summary>
    /// Position of this match in the series. It is passed to CustomTourManager.updateMatchStatus so
    /// that the right series match is marked active.
    /// </summary>
    public int index;

    public Image bgImage;
    public Image vsGlowImage;
    public Image wonGlow;
    public Image vsImage;
    public Image bottomBar;

    public Sprite resume;
    public Sprite lockedIcon;
    public Sprite winIcon;
    public Sprite tieIcon;
    public Sprite loseIcon;

    /// <summary>
    /// Corner badge whose sprite is picked from resume, lockedIcon, winIcon, tieIcon or loseIcon to
    /// match the card state.
    /// </summary>
    public Image currentCornerIcon;

    /// <summary>
    /// Overlay shown over locked match cards, and over the winning card while the series is still
    /// running.
    /// </summary>
    public GameObject fadeImage;

    public Image cupSide1;
    public Image cupSide2;

    public Color32 wonColor;
    public Color32 activeColor;

    /// <summary>
    /// Guards eventCalls so the start analytics go out once for this card, even when more than one
    /// path reaches it.
    /// </summary>
    bool runOnlyOnce = false;

    void Start()
    {
        // btn may be left unassigned; the card then only displays its state and cannot be clicked.
        if (btn != null)
        {
            btn.onClick.AddListener(delegate () { selectMatch(); });
        }
        // The flags are already set here, because the builder fills them in the same call that
        // instantiates the card and Start only runs later.
        refreshUI();
        runOnlyOnce = false;
    }

    void selectMatch()
    {
        // A fresh match. The squad screen gets loadToGameScene as its continue callback, so the
        // scene loads only after the player confirms the squad; the Match.mmd teams are filled in
        // right after the screen opens.
        if (isMatchUnlocked == true && isMatchActive == false && isMatchCompleted == false)
        {
            LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive(true);
            PlayerCustomization.pc.showSquadScreen(false, true, delegate () { loadToGameScene(); }, false);
            // Test-format series look the short names from the custom tour up in the test team
            // list; other formats use the regular list.
            if (CustomTourManager.ctm.selectedSeries.config.gameMode == "TestMatchCT")
            {
                Match.mmd.yourTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
            }
            else
            {
                Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
            }
        }
        else if (isMatchCompleted == false && isMatchActive == true)
        {
            loadToGameScene();
        }
    }

    void loadToGameScene()
    {
        // A new unique key is drawn on every attempt, before it is known whether a saved game will
        // be resumed.
        Match.mmd.matchUniqueKey = MyMath.getUniqueKey();
        // The save slot key comes from SaveMode.CustomTourMatchUniqueKey and does not depend on
        // which card was clicked.
        SaveMode.currentMatchKey = SaveMode.CustomTourMatchUniqueKey;
        // With no save under that key the match starts fresh at the bottom of this method;
        // otherwise the player is asked what to do with the save.
        if (RSManager.ContainsKey(SaveMode.currentMatchKey))
        {
            // The app version stored beside the save. A save with no stored version reads as "0",
            // which differs from the running version unless that is also "0".
            string key = SaveMode.currentMatchKey + "_versionnumber";
            if (PlayerPrefs.GetString(key, "0") != Application.version)
            {
                // When saves from another version cannot be resumed, the only choice offered is to
                // discard the save and start the match anew.
                if (CustomBuildSettings.isSaveModeCompatible == false)
                {
                    // Each prompt opens only while the modal panel is hidden, so a second click
                    // during a prompt does nothing.
                    if (ModalPanel.Instance().modalPanelObject.activeSelf == false)
                    {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        // The confirm callback deletes the version entry, the save and its info
                        // entry, clears night mode and then runs loadGame and eventCalls. The
                        // other callback only closes the panel.
                        ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update",
                        delegate () { PlayerPrefs.DeleteKey(key); RSManager.Remove(SaveMode.currentMatchKey); PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_info"); Match.mmd.isNightMode = false; if (Prefences.p.IsSoundActive()) { LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play(); } loadGame(); eventCalls(); },
                        delegate () { ModalPanel.Instance().ClosePanel(); });

                    }
                }
                else
                {
                    // Saves from another version are still resumable here, so the player gets the
                    // same resume-or-discard choice as for a same-version save.
                    if (ModalPanel.Instance().modalPanelObject.activeSelf == false)
                    {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        string msg = "";
                        // The info entry holds a summary used to build the prompt; without it a
                        // generic question is shown.
                        if (PlayerPrefs.HasKey(SaveMode.currentMatchKey + "_info"))
                        {
                            // Entry 6 is written into Match.mmd.stadiumName.name, and entries 0 to
                            // 4 go into the message. With entries A, B, 120, 3, 15.2 and "first",
                            // the message reads "A v B : A 120/3 (15.2)".
                            string[] modalInfo = SaveMode.instance.getSavedMatchData(SaveMode.currentMatchKey + "_info");
                            Match.mmd.stadiumName.name = modalInfo[6];
                            // When entry 5 equals "first", entry 4 is shown on its own in
                            // brackets; otherwise it is prefixed with "TRG :".
                            if (modalInfo[5] == "first")
                            {
                                msg = "You have an unfinished game!\n" + modalInfo[0] + " v " + modalInfo[1] + " : " + modalInfo[0] + " " + modalInfo[2] + "/" + modalInfo[3] + " (" + modalInfo[4] + ")" + "\nWould you like to continue?";
                            }
                            else
                            {
                                msg = "You have an unfinished game!\n" + modalInfo[0] + " v " + modalInfo[1] + " : " + modalInfo[0] + " " + modalInfo[2] + "/" + modalInfo[3] + " (TRG :" + modalInfo[4] + ")" + "\nWould you like to continue?";
                            }
                        }
                        else
                        {
                            msg = "Would you like to continue with unfinished game?";
                        }
                        // The first callback resumes the save. The second removes the save, its
                        // version and info entries, resets night mode and starts over. The third
                        // closes the panel.
                        ModalPanel.Instance().Choice(msg,
                        delegate ()
                        {
                            // Resuming sets the save-mode flag and loads the scene directly,
                            // without loadGame. Series settings are not copied into Match.mmd here
                            // and the match status is not updated.
                            SaveMode.instance.isUserPlayingSaveMode = true;
                            AdSystem.instance.atAdSpot("ResumeSavedGame");
                            ScreenManager.sm.LoadGameScene("GameSceneG");
                            eventCalls();
                            return;
                        },
                        delegate () { MyDebug._savemodeLog("Delete saved progress in Qucikmatch" + SaveMode.currentMatchKey); RSManager.Remove(SaveMode.currentMatchKey); PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber"); PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_info"); Match.mmd.isNightMode = false; if (Prefences.p.IsSoundActive()) { LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play(); }
                            // The teams are resolved again for the series format, as in
                            // selectMatch, before the fresh start.
                            if (CustomTourManager.ctm.selectedSeries.config.gameMode == "TestMatchCT")
                            {
                                Match.mmd.yourTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                                Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
                            }
                            else
                            {
                                Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                                Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
                            }
                            loadGame(); eventCalls(); },
                        delegate () { ModalPanel.Instance().ClosePanel(); });
                    }
                }
            }
            else
            {
                // Same-version save: the same prompt and the same three choices as the compatible
                // branch above.
                if (ModalPanel.Instance().modalPanelObject.activeSelf == false)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    string msg = "";
                    if (PlayerPrefs.HasKey(SaveMode.currentMatchKey + "_info"))
                    {
                        string[] modalInfo = SaveMode.instance.getSavedMatchData(SaveMode.currentMatchKey + "_info");
                        Match.mmd.stadiumName.name = modalInfo[6];
                        if (modalInfo[5] == "first")
                        {
                            msg = "You have an unfinished game!\n" + modalInfo[0] + " v " + modalInfo[1] + " : " + modalInfo[0] + " " + modalInfo[2] + "/" + modalInfo[3] + " (" + modalInfo[4] + ")" + "\nWould you like to continue?";
                        }
                        else
                        {
                            msg = "You have an unfinished game!\n" + modalInfo[0] + " v " + modalInfo[1] + " : " + modalInfo[0] + " " + modalInfo[2] + "/" + modalInfo[3] + " (TRG :" + modalInfo[4] + ")" + "\nWould you like to continue?";
                        }
                    }
                    else
                    {
                        msg = "Would you like to continue with unfinished game?";
                    }
                    ModalPanel.Instance().Choice(msg,
                    delegate ()
                    {
                        SaveMode.instance.isUserPlayingSaveMode = true;
                        AdSystem.instance.atAdSpot("ResumeSavedGame");
                        ScreenManager.sm.LoadGameScene("GameSceneG");
                        eventCalls();
                        return;
                    },
                    delegate ()
                    {
                        MyDebug._savemodeLog("Delete saved progress in Qucikmatch" + SaveMode.currentMatchKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber");
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_info");
                        Match.mmd.isNightMode = false;
                        if (Prefences.p.IsSoundActive()) { LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play(); }
                        if (CustomTourManager.ctm.selectedSeries.config.gameMode == "TestMatchCT")
                        {
                            Match.mmd.yourTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                            Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
                        }
                        else
                        {
                            Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
                            Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
                        }
                        loadGame(); eventCalls();
                    },
                    delegate () { ModalPanel.Instance().ClosePanel(); });
                }
            }
        }
        else
        {
            // No saved game, so the match starts straight away.
            loadGame();
            eventCalls();
        }
    }

    void loadGame()
    {
        // A series whose game mode has no wicket saves set takes the save, extension and
        // available-wicket values from the preset that matches its mode name. Names that match
        // none of the three presets are left unchanged.
        if (CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketSaves == null)
        {
            if (CustomTourManager.ctm.selectedSeries.gameMode.name == "OneDayCT")
            {
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketSaves = GameMode.oneDayCT.noOfWicketSaves;
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketExtensions = GameMode.oneDayCT.noOfWicketExtensions;
                CustomTourManager.ctm.selectedSeries.gameMode.availableWickets = GameMode.oneDayCT.availableWickets;
            }
            else if (CustomTourManager.ctm.selectedSeries.gameMode.name == "T2oCT")
            {
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketSaves = GameMode.t20CT.noOfWicketSaves;
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketExtensions = GameMode.t20CT.noOfWicketExtensions;
                CustomTourManager.ctm.selectedSeries.gameMode.availableWickets = GameMode.t20CT.availableWickets;
            }
            else if (CustomTourManager.ctm.selectedSeries.gameMode.name == "TestMatchCT")
            {
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketSaves = GameMode.testMatchCT.noOfWicketSaves;
                CustomTourManager.ctm.selectedSeries.gameMode.noOfWicketExtensions = GameMode.testMatchCT.noOfWicketExtensions;
                CustomTourManager.ctm.selectedSeries.gameMode.availableWickets = GameMode.testMatchCT.availableWickets;
            }
        }

        // Copies the selected series settings into the shared match data that the game scene
        // reads.
        Match.mmd.noOfOvers = CustomTourManager.ctm.selectedSeries.oversInMatch;
        Match.mmd.difficulty = CustomTourManager.ctm.selectedSeries.difficulty;
        Match.mmd.gameMode = CustomTourManager.ctm.selectedSeries.gameMode;
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(Match.mmd.difficulty, Match.mmd.gameMode.allowedDifficulties);
        // defaultOverIndex picks both the bowling sequence and the per-bowler over limit, so both
        // arrays must line up by index and have an entry at it.
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.gameMode.mode = CustomTourManager.ctm.selectedSeries.mode;

        Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[Match.mmd.gameMode.defaultOverIndex];

        Match.mmd.stadiumName = CustomTourManager.ctm.selectedSeries.selectedStadiumName;
        Match.mmd.stadiumPitchCondition = CustomTourManager.ctm.selectedSeries.stadiumPitchCondition;
        Match.mmd.stadiumMatchCondition = CustomTourManager.ctm.selectedSeries.stadiumMatchCondition;
        // Night mode follows the stadium match condition, replacing the false set by the discard
        // paths.
        Match.mmd.isNightMode = CustomTourManager.ctm.selectedSeries.stadiumMatchCondition.isNightMode();

        Match.mmd.isMultiplayerMatch = false;

        if (Prefences.p.IsSoundActive()) { LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play(); }
        // The match is marked active and saved through CustomTourManager before the scene loads,
        // so this card shows RESUME when the list is built again.
        isMatchActive = true;
        CustomTourManager.ctm.updateMatchStatus(CustomTourManager.ctm.selectedSeries, index, isMatchActive, isMatchCompleted, isMatchUnlocked);
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    void eventCalls()
    {
        // Test-mode matches also send a test match start event; every mode sends the generic
        // custom tour match start event.
        if (runOnlyOnce == false)
        {
            CustomSeries cs = CustomTourManager.ctm.selectedSeries;
            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                AnalyticsEventSystem.instance.Test_Match_start(Match.mmd.noOfOvers.ToString(), Match.mmd.difficulty, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.matchUniqueKey);
            }
            AnalyticsEventSystem.instance.MatchStart(GameModeEventsTags.Custom_Tour.ToString(), null, null, null);
            runOnlyOnce = true;
        }
    }
    /// <summary>
    /// The GameObject name doubles as the title. It also separates the winning card, which the list
    /// builder names "WinningCard", from the match cards.
    /// </summary>
    public void refreshUI()
    {
        titleText.text = name;
        if (name == "WinningCard")
        {
            vsImage.sprite = CustomTourManager.ctm.getTrophyImage(CustomTourManager.ctm.selectedSeries);
            // The winning card follows the series outcome: a win takes precedence over a tie, and
            // anything else shows as lost.
            if (isMatchCompleted == true)
            {

                if (isMatchWon == true)
                {
                    statusText.text = "YOU WON";
                    vsGlowImage.color = Color.yellow;
                    currentCornerIcon.enabled = true;
                    currentCornerIcon.sprite = winIcon;
                    fadeImage.SetActive(false);
                }
                else if (isMatchTie == true)
                {
                    statusText.text = "SERIES TIED";
                    fadeImage.SetActive(false);
                    currentCornerIcon.enabled = false;
                }
                else
                {

                    // A lost series dims the winning card by switching four images to loseMat and
                    // darkening the status text behind a white outline.
                    statusText.text = "YOU LOST";
                    statusText.color = new Color32(51, 48, 48, 255);
                    statusText.GetComponent<Outline>().effectColor = Color.white;
                    fadeImage.SetActive(false);
                    vsImage.material = loseMat;
                    bottomBar.material = loseMat;
                    cupSide1.material = loseMat;
                    cupSide2.material = loseMat;

                    currentCornerIcon.enabled = false;
                }
            }
            else
            {
                // While the series runs, the winning card hides its title and corner badge, shows
                // the fade overlay and names the series instead.
                currentCornerIcon.enabled = false;

                titleText.text = "";
                fadeImage.SetActive(true);
                statusText.text = CustomTourManager.ctm.selectedSeries.seriesName + " SERIES";
            }
        }
        else
        {
            // Match cards are checked in the order completed, active, unlocked, so a card flagged
            // both completed and active shows its result rather than RESUME.
            if (isMatchCompleted == true)
            {
                if (isMatchWon == true)
                {
                    vsGlowImage.color = activeColor;
                    wonGlow.enabled = true;
                    vsImage.color = Color.white;
                    bottomBar.color = Color.white;
                    statusText.text = "WON";
                    currentCornerIcon.enabled = true;
                    currentCornerIcon.sprite = winIcon;
                    fadeImage.SetActive(false);

                }
                else if (isMatchTie == true)
                {
                    fadeImage.SetActive(false);
                    wonGlow.enabled = false;
                    vsGlowImage.color = Color.white;
                    vsImage.color = Color.white;
                    bottomBar.color = Color.white;
                    statusText.text = "TIE";
                    currentCornerIcon.enabled = true;
                    currentCornerIcon.sprite = tieIcon;
                }
                else
                {
                    fadeImage.SetActive(false);
                    wonGlow.enabled = false;
                    vsGlowImage.color = Color.white;
                    vsImage.color = Color.white;
                    bottomBar.color = Color.white;
                    statusText.text = "LOST";
                    currentCornerIcon.enabled = true;
                    currentCornerIcon.sprite = loseIcon;
                }
            }
            else if (isMatchActive == true)
            {
                fadeImage.SetActive(false);
                wonGlow.enabled = false;
                vsGlowImage.color = activeColor;
                vsImage.color = Color.white;
                bottomBar.color = Color.white;
                statusText.text = "RESUME";
                currentCornerIcon.enabled = true;
                currentCornerIcon.sprite = resume;
            }
            else if (isMatchUnlocked == true)
            {
                fadeImage.SetActive(false);
                wonGlow.enabled = false;
                vsGlowImage.color = Color.white;
                vsImage.color = Color.white;
                bottomBar.color = Color.white;
                statusText.text = "PLAY";
                currentCornerIcon.enabled = false;
            }
            else
            {
                // The remaining case is a locked match, greyed out under the fade overlay with a
                // lock badge.
                if (isMatchUnlocked == false)
                {
                    fadeImage.SetActive(true);
                    wonGlow.enabled = false;
                    vsGlowImage.color = Color.grey;
                    vsImage.color = Color.grey;
                    bottomBar.color = Color.grey;
                    statusText.text = "LOCKED";
                    currentCornerIcon.enabled = true;
                    currentCornerIcon.sprite = lockedIcon;
                }
            }
        }
    }
}
