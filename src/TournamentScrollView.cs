/*
 * Fills each tournament list item from TournamentManager's static configs, then overlays any
 * progress saved in PlayerPrefs as JSON, settles purchase and lock flags, and refreshes the item.
 * If a saved tournament is active and is the last one played, its state is copied into the
 * manager's current config and, unless it was already won, the match selection screen opens from
 * that saved data. The button handlers close the team or match selection screens. On the resumed
 * path that means going back to the tournament menu; on the fresh path the user's team is restored
 * to the team list and the group stage is rebuilt. Awake publishes the static instance that the
 * other screens use to reach this component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class TournamentScrollView : MonoBehaviour {

	
    /// <summary>
    /// Set in Awake; if more than one of these components exists, the last one to wake is the one
    /// the other screens see.
    /// </summary>
    public static TournamentScrollView instance;

    public GameObject tournamentTeamSelectionScreen;
    public GameObject matchSelectScreen;
    public GameObject tournamentIAPScreen;
    public List<Tournament> tempTournaments = new List<Tournament>();

    public Text infoBoxTitleText;
    public Text infoBoxDescriptionText;

    /// <summary>
    /// Scratch reference reused on each loop pass in InitializeNewItem; after the loop it still
    /// points to the last item set up.
    /// </summary>
    Tournament tempTournament;
    public TournamentPreviewHandler tournametPreview;
    /// <summary>
    /// Used only by the next and previous arrow buttons.
    /// </summary>
    public SnapScrolling ssv;

    void Awake()
    {
        instance = this;
        tournamentTeamSelectionScreen.SetActive(false);
    }

    /// <summary>
    /// Item i is paired with allTournamentsConfig[i], so newItem must not be longer than
    /// allTournamentsConfig or the lookup throws. The list is cleared first so a second call does
    /// not duplicate entries. Because loadSavedTournament (and through it unlockNextTournament)
    /// runs inside the loop, the unlock pass for item i sees only items 0..i; only the last pass
    /// sees the full list.
    /// </summary>
    public void InitializeNewItem(GameObject[] newItem)
    {


        tempTournaments.Clear();
        for (int i = 0; i < newItem.Length; ++i)
        {
            newItem[i].SetActive(true);

            tempTournament = newItem[i].GetComponent<Tournament>();
            tempTournament.type = TournamentManager.instance.allTournamentsConfig[i].type;
            tempTournament.name = TournamentManager.instance.allTournamentsConfig[i].name;
            tempTournament.imageName = TournamentManager.instance.allTournamentsConfig[i].imageName;
            tempTournament.description = TournamentManager.instance.allTournamentsConfig[i].description;
            tempTournament.unlockedDescription = TournamentManager.instance.allTournamentsConfig[i].unlockedDescription;
                

            tempTournament.lockedUnlockedStatus = TournamentManager.instance.allTournamentsConfig[i].lockedUnlockedStatus;

            tempTournament.noOfGroups = TournamentManager.instance.allTournamentsConfig[i].numberOfGroups;
            tempTournament.matchesCount = TournamentManager.instance.allTournamentsConfig[i].matchesNumber;
            tempTournament.noOfStages = TournamentManager.instance.allTournamentsConfig[i].noOfStages;
            tempTournament.tourPlayAgainCount = TournamentManager.instance.allTournamentsConfig[i].tourPlayAgainCount;
            // overLimit and team names are copied into new arrays element by element, so editing
            // the item's arrays does not change the static config.
            tempTournament.overLimit = new int[TournamentManager.instance.allTournamentsConfig[i].overLimit.Length];
            tempTournament.isTournamentActive = false;
            tempTournament.isTournamentWon = false;
            for (int j = 0; j < TournamentManager.instance.allTournamentsConfig[i].overLimit.Length; j++)
            {
                tempTournament.overLimit[j] = TournamentManager.instance.allTournamentsConfig[i].overLimit[j];
            }

            tempTournament.tournamentTeamNames = new string[TournamentManager.instance.allTournamentsConfig[i].teamsName.Length];
            for (int j = 0; j < TournamentManager.instance.allTournamentsConfig[i].teamsName.Length; j++)
            {
                tempTournament.tournamentTeamNames[j] = TournamentManager.instance.allTournamentsConfig[i].teamsName[j];
            }

            // The Team list is rebuilt from the short names through AllTeamData, replacing
            // whatever the item held before.
            tempTournament.tournamentTeams.Clear();
            foreach (string t in tempTournament.tournamentTeamNames)
            {
                tempTournament.tournamentTeams.Add(AllTeamData.atd.getTeamFromShortName(t));
            }
            // The GameObject is renamed to the tournament name, matching the key used for its
            // PlayerPrefs entries.
            newItem[i].name = tempTournament.name;
            tempTournaments.Add(tempTournament);
            // Called after Add so that this item is already in tempTournaments when the unlock
            // pass runs.
            loadSavedTournament(tempTournament);
        }

        
    }

    /// <summary>
    /// Saved state lives under the key "newTempTour_" plus the name. It is applied only when both
    /// the saved name and the saved type match the item; otherwise the config defaults set in
    /// InitializeNewItem stay. Purchase status is decided afterwards in every case. Arrays and
    /// lists from the deserialized object are assigned by reference, not copied.
    /// </summary>
    void loadSavedTournament(Tournament t)
    {

        if (PlayerPrefs.HasKey("newTempTour_" + t.name))
        {

            CurrentTournamentConfig config = JsonUtility.FromJson<CurrentTournamentConfig>(PlayerPrefs.GetString("newTempTour_" + t.name));

            if (t.name == config.name )
            {
                if (t.type == config.type)
                {
                    t.description = config.description;
                    t.unlockedDescription = config.unlockedDescription;
                    t.difficulty = config.difficulty;
                    t.imageName = config.imageName;

                    t.isTournamentActive = config.isTournamentActive;
                    t.isTournamentWon = config.isTournamentWon;
                    t.lockedUnlockedStatus = config.lockedUnlockedStatus;
                    t.isPurchased = config.isPurchased;

                    t.matchesCount = config.matchesCount;
                    t.overLimit = config.overLimit;
                    t.oversInMatch = config.oversInMatch;
                    t.stadiumMatchCondition = config.stadiumMatchCondition;
                    t.selectedStadiumName = config.selectedStadiumName;

                    t.stadiumPitchCondition = config.stadiumPitchCondition;
                    t.tournamentMatches = config.tournamentMatches;
                    t.tournamentTeamNames = config.tournamentTeamNames;
                    t.noOfGroups = config.noOfGroups;
                     t.tourPlayAgainCount= config.tourPlayAgainCount ;
                    t.pairMatchCount = config.pairMatchCount;


                    t.currentStage = config.currentStage;

                    t.noOfStages = config.noOfStages;

                    t.tournamentPoolGroup = config.tournamentPoolGroup;
                    t.tournamentQtrGroup = config.tournamentQtrGroup;
                    t.tournamentSemiGroup = config.tournamentSemiGroup;
                    t.tournamentFinalTeamGroup = config.tournamentFinalTeamGroup;
                    t.matcheData = config.matcheData;
                    t.qtrMatcheData = config.qtrMatcheData;
                    t.semiMatcheData = config.semiFinalMatcheData;
                    t.finalMatcheData = config.finalMatcheData;

                    t.activateQtrFinals  = config.activateQtrFinals;
                    t.isQtrGenerated = config.isQtrGenerated;

                    t.activateSemiFinals = config.activateSemiFinals;
                    t.isSemiFinalsGenerated = config.isSemiFinalsGenerated;

                    t.activateFinals = config.activateFinals;
                    t.isFinalsGenerated = config.isFinalsGenerated;

                    t.isActiveQualifier1 = config.isActiveQualifier1;
                    t.isQualifierGenerator1 = config.isQualifierGenerator1;
                    t.tournamentQualifierGroup1 = config.tournamentQualifierGroup1;
                    t.Qaulifier1MatchData = config.Qaulifier1MatchData;

                    t.isActiveQualifier2 = config.isActiveQualifier2;
                    t.isQualifierGenerator2 = config.isQualifierGenerator2;
                    t.tournamentQualifierGroup2 = config.tournamentQualifierGroup2;
                    t.Qaulifier2MatchData = config.Qaulifier2MatchData;

                    t.isActiveEliminator = config.isActiveEliminator;
                    t.isEliminatorGenerator = config.isEliminatorGenerator;
                    t.tournamentEliminatorGroup = config.tournamentEliminatorGroup;
                    t.EliminatorMatchData = config.EliminatorMatchData;
                    
                    t.matches = config.matches;

                    t.touramentId = config.touramentId;
                    t.tourPlayAgainCount = config.tourPlayAgainCount;
                    // Each saved team is looked up again by teamName through AllTeamData instead
                    // of keeping the deserialized Team objects; the user team is resolved the same
                    // way.
                    t.tournamentTeams.Clear();
                    foreach (Team team in config.tournamentTeams)
                    {
                        t.tournamentTeams.Add(AllTeamData.atd.getTeamFromShortName(team.teamName));
                    }
                    t.userTeam = AllTeamData.atd.getTeamFromShortName(config.userTeam.teamName);

                    // Resumes only the tournament whose name equals "LastPLayedTournament" and
                    // that is still active. The default " " means a missing key matches no
                    // tournament unless its name is a single space.
                    if ((PlayerPrefs.GetString("LastPLayedTournament", " ") == t.name) && t.isTournamentActive == true)
                    {
                        loadSavedCurrentTournamentConfig(t);
                    }

                }
            }
        }
        Debug.Log("t.name" + t.name);
        Debug.Log("PlayerPrefs.GetString(t.name + \"purchased\")" + PlayerPrefs.GetString(t.name + "purchased"));
        // The two World Cup names share one purchase: a "true" stored under either key marks both
        // as purchased and unlocked. In the else branches only isPurchased is cleared, so an
        // unlock that came from the save or the config is kept.
        if (t.name == "WORLD CUP" || t.name == "WORLD CUP 2015")
        {
            if (PlayerPrefs.GetString("WORLD CUPpurchased") == "true" || PlayerPrefs.GetString("WORLD CUP 2015purchased") == "true")
            {
                t.isPurchased = true;
                t.lockedUnlockedStatus = true;
            }
            else
            {
                t.isPurchased = false;
            }
        }
        else if (PlayerPrefs.GetString(t.name + "purchased") == "true")
        {
            t.isPurchased = true;
            t.lockedUnlockedStatus = true;
        }
        else
        {
            t.isPurchased = false;
        }
        unlockNextTournament();
        t.refreshUI();
    }

    /// <summary>
    /// Copies the tournament's state into TournamentManager's current config field by field. Lists
    /// and arrays are shared by reference, so changes made through the current config also show up
    /// on the Tournament item.
    /// </summary>
    void loadSavedCurrentTournamentConfig(Tournament t)
    {
        TournamentManager.instance.currentTournamentConfig.type = t.type;
        TournamentManager.instance.currentTournamentConfig.name = t.name;
        TournamentManager.instance.currentTournamentConfig.description = t.description;
        TournamentManager.instance.currentTournamentConfig.unlockedDescription = t.unlockedDescription;
        TournamentManager.instance.currentTournamentConfig.difficulty = t.difficulty;
        TournamentManager.instance.currentTournamentConfig.imageName = t.imageName;

        TournamentManager.instance.currentTournamentConfig.isTournamentActive = t.isTournamentActive ;
        Debug.Log("t.isTournamentWon\t\t\t\t" + t.isTournamentWon.ToString());
        TournamentManager.instance.currentTournamentConfig.isTournamentWon =t.isTournamentWon ;
        TournamentManager.instance.currentTournamentConfig.isPurchased = t.isPurchased;
        TournamentManager.instance.currentTournamentConfig.lockedUnlockedStatus = t.lockedUnlockedStatus;


        TournamentManager.instance.currentTournamentConfig.stadiumPitchCondition = t.stadiumPitchCondition;
        TournamentManager.instance.currentTournamentConfig.stadiumMatchCondition = t.stadiumMatchCondition;
        TournamentManager.instance.currentTournamentConfig.selectedStadiumName = t.selectedStadiumName;

        TournamentManager.instance.currentTournamentConfig.matchesCount = t.matchesCount;
        TournamentManager.instance.currentTournamentConfig.overLimit = t.overLimit;
        TournamentManager.instance.currentTournamentConfig.oversInMatch = t.oversInMatch;

        TournamentManager.instance.currentTournamentConfig.tournamentMatches = t.tournamentMatches;
        TournamentManager.instance.currentTournamentConfig.tournamentTeamNames = t.tournamentTeamNames;

        // Clear empties the list object the config held before its reference is replaced with t's
        // list; any other holder of that old list sees it empty. From here on, the config and t
        // share one team list.
        TournamentManager.instance.currentTournamentConfig.tournamentTeams.Clear();
        TournamentManager.instance.currentTournamentConfig.tournamentTeams = t.tournamentTeams;
        TournamentManager.instance.currentTournamentConfig.userTeam = t.userTeam;
        TournamentManager.instance.currentTournamentConfig.tourPlayAgainCount = t.tourPlayAgainCount;
        TournamentManager.instance.currentTournamentConfig.noOfStages = t.noOfStages;

        TournamentManager.instance.currentTournamentConfig.noOfGroups = t.noOfGroups;
        TournamentManager.instance.currentTournamentConfig.pairMatchCount = t.pairMatchCount;

        TournamentManager.instance.currentTournamentConfig.currentStage = t.currentStage;

        TournamentManager.instance.currentTournamentConfig.tournamentPoolGroup = t.tournamentPoolGroup;
        TournamentManager.instance.currentTournamentConfig.tournamentQtrGroup = t.tournamentQtrGroup;
        TournamentManager.instance.currentTournamentConfig.tournamentSemiGroup = t.tournamentSemiGroup;
        TournamentManager.instance.currentTournamentConfig.tournamentFinalTeamGroup = t.tournamentFinalTeamGroup;

        TournamentManager.instance.currentTournamentConfig.matcheData = t.matcheData;
        TournamentManager.instance.currentTournamentConfig.qtrMatcheData = t.qtrMatcheData;
        TournamentManager.instance.currentTournamentConfig.semiFinalMatcheData = t.semiMatcheData;
        TournamentManager.instance.currentTournamentConfig.finalMatcheData = t.finalMatcheData;

        TournamentManager.instance.currentTournamentConfig.activateQtrFinals  = t.activateQtrFinals;
        TournamentManager.instance.currentTournamentConfig.isQtrGenerated = t.isQtrGenerated;

        TournamentManager.instance.currentTournamentConfig.activateSemiFinals = t.activateSemiFinals;
        TournamentManager.instance.currentTournamentConfig.isSemiFinalsGenerated = t.isSemiFinalsGenerated;

        TournamentManager.instance.currentTournamentConfig.activateFinals = t.activateFinals;
        TournamentManager.instance.currentTournamentConfig.isFinalsGenerated = t.isFinalsGenerated;

        TournamentManager.instance.currentTournamentConfig.matches = t.matches;


        TournamentManager.instance.currentTournamentConfig.isActiveQualifier1 = t.isActiveQualifier1;
        TournamentManager.instance.currentTournamentConfig.isQualifierGenerator1 = t.isQualifierGenerator1;
        TournamentManager.instance.currentTournamentConfig.tournamentQualifierGroup1 = t.tournamentQualifierGroup1;
        TournamentManager.instance.currentTournamentConfig.Qaulifier1MatchData = t.Qaulifier1MatchData;

        TournamentManager.instance.currentTournamentConfig.isActiveQualifier2 = t.isActiveQualifier2;
        TournamentManager.instance.currentTournamentConfig.isQualifierGenerator2 = t.isQualifierGenerator2;
        TournamentManager.instance.currentTournamentConfig.tournamentQualifierGroup2 = t.tournamentQualifierGroup2;
        TournamentManager.instance.currentTournamentConfig.Qaulifier2MatchData = t.Qaulifier2MatchData;

        TournamentManager.instance.currentTournamentConfig.isActiveEliminator = t.isActiveEliminator;
        TournamentManager.instance.currentTournamentConfig.isEliminatorGenerator = t.isEliminatorGenerator;
        TournamentManager.instance.currentTournamentConfig.tournamentEliminatorGroup = t.tournamentEliminatorGroup;
        TournamentManager.instance.currentTournamentConfig.EliminatorMatchData = t.EliminatorMatchData;

        TournamentManager.instance.currentTournamentConfig.touramentId = t.touramentId;
        TournamentManager.instance.currentTournamentConfig.tourPlayAgainCount = t.tourPlayAgainCount; 
        // A tournament that was already won stops after the copy and does not open match
        // selection.
        if (TournamentManager.instance.currentTournamentConfig.isTournamentWon)
        {
            Debug.LogError("LOADED WIN CONFIG " );
            return;
        }
        loadTMatchSelectionScreenFromSavedConfig();
    }


    /// <summary>
    /// Opens match selection in resumed mode by setting hasSavedData, which closeTMSScreen checks
    /// later. The user's team is taken out of the team list; because that list is shared with the
    /// Tournament item, the item loses it too. userGroupNumber must be a valid index into
    /// tournamentPoolGroup. Stage display is requested only when currentTournament exists and is
    /// past stage 1.
    /// </summary>
    public void loadTMatchSelectionScreenFromSavedConfig()
    {
        matchSelectScreen.SetActive(true);

        TournamentMatchSelectionScrollView.instance.hasSavedData = true;

        foreach (Team team in TournamentManager.instance.currentTournamentConfig.tournamentTeams)
        {
            if (TournamentManager.instance.currentTournamentConfig.userTeam.teamName == team.teamName)
            {
                TournamentManager.instance.currentTournamentConfig.tournamentTeams.Remove(team);
                // Leaving the foreach right after Remove keeps the enumerator from throwing
                // because the list changed.
                break;
            }
        }

        TournamentManager.instance.currentTournamentConfig.tournamentPoolGroup[TournamentManager.instance.currentTournamentConfig.userGroupNumber].isUserGroup = true;
        TournamentMatchSelectionScrollView.instance.InitializeList(TournamentManager.instance.currentTournamentConfig.matchesCount);
        if (TournamentManager.instance.currentTournament != null && TournamentManager.instance.currentTournament.currentStage > 1)
        {
            TournamentMatchSelectionScrollView.instance.DisplayStages();
        }

    }

	/// <summary>
	/// Resets the "currentTournament" pref to 0, then unlocks items but never locks any. Each
	/// purchased item is unlocked. Each won item other than the last is unlocked, along with the
	/// next item, or the one after it if the next is purchased and one exists. Example with 4
	/// items: item 0 won and item 1 purchased gives i=0 &lt; 2, so item 2 unlocks. Item 2 won and
	/// item 3 purchased gives 2 &lt; 2 false, so item 3 unlocks.
	/// </summary>
	private void unlockNextTournament()
	{
		PlayerPrefs.SetInt("currentTournament",0);
		for(int i=0 ; i < tempTournaments.Count ; i++)
		{
			if(tempTournaments[i].isPurchased == true)
			{
				tempTournaments[i].lockedUnlockedStatus = true;
			}
			
			if(i < tempTournaments.Count -1)
			{
				if(tempTournaments[i].isTournamentWon == true)
				{
					
					tempTournaments[i].lockedUnlockedStatus = true;
					if(tempTournaments[i+1].isPurchased == true && i < (tempTournaments.Count - 2))
					{
						tempTournaments[i+2].lockedUnlockedStatus = true;
					}
					else
					{
						tempTournaments[i+1].lockedUnlockedStatus = true;
					}
					
				}	
			}
		}
	}


    #region BUTTON CLICK FUNCTIONS


    public void BackToMainScreen()
    {
        LoadGameMenu.instance.BackFromTournamentMode();
        
    }

    /// <summary>
    /// Hides team selection and the player models, then plays the click sound if sound is on.
    /// </summary>
    public void closeTSScreen()
    {
        tournamentTeamSelectionScreen.SetActive(false);
        MenuAnimation.instance.hidePlayers();
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        }
    }

    /// <summary>
    /// When match selection was opened from saved data, this clears the flag and leaves tournament
    /// mode unless the tournament was won. Otherwise it adds the user's team back to the list it
    /// was removed from on entry. It then resets the current config, rebuilds the group stage from
    /// currentTournament's teams, group count and pairMatchCount, shows the player again, and sets
    /// the match list content to 650 by 400. Both paths clear the match list and hide the screen.
    /// </summary>
    public void closeTMSScreen()
    {
        if (TournamentMatchSelectionScrollView.instance.hasSavedData)
        {
            TournamentMatchSelectionScrollView.instance.hasSavedData = false;
            if (!TournamentManager.instance.currentTournamentConfig.isTournamentWon)
            {
                LoadGameMenu.instance.BackFromTournamentMode();
            }
        }
        else
        {
            TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add(TournamentManager.instance.currentTournamentConfig.userTeam);
             MyDebug._log("SHOW PLAYER IN closeTMSScreen2");
            TournamentManager.instance.resetCurrentTournamentConfig();
            TournamentManager.instance.currentTournamentConfig.createGroupStage(TournamentManager.instance.currentTournament.tournamentTeams, TournamentManager.instance.currentTournament.noOfGroups, TournamentManager.instance.currentTournament.pairMatchCount);
            TournamentTeamSelectionScreen.instance.showPlayer(true);

            TournamentMatchSelectionScrollView.instance.ClearOldElement();
            TournamentMatchSelectionScrollView.instance.scrollContent.sizeDelta = new Vector2(650, 400);
            TournamentTeamSelectionScreen.instance.sScrollV.tempAdjustments();
        }

        TournamentMatchSelectionScrollView.instance.ClearOldElement();
        matchSelectScreen.SetActive(false);
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        }
    }

    /// <summary>
    /// The next and previous buttons pass SnapScrolling the same magnitude with opposite signs.
    /// </summary>
    public void NextScrollElement()
    {
        ssv.nextElement(-250);
    }

    public void previousScrollElement()
    {
        ssv.previousElement(250);
    }

    #endregion

}
