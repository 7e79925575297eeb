/*
 * Drives a tournament's team selection screen. It copies the current config's team list into
 * UITeams, picks a starting team, and writes difficulty, overs and the user's team into
 * TournamentManager's current config. It also builds the overs, difficulty and team lists. Picking
 * a list item changes the user's team and its highlight, and the horizontal button callbacks
 * rewrite overs or difficulty. next removes the user's team from the team list before opening
 * match selection, and closeTMSScreen adds it back when there is no saved data, so the two must
 * stay paired.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class TournamentTeamSelectionScreen : MonoBehaviour
{

    public static TournamentTeamSelectionScreen instance;

    public GameObject matchSelectScreen;
    public Text teamName;
    public HorizontalButtonsLayout overLayout;
    public HorizontalButtonsLayout difficultyLayout;
    public SnappScrollingVertical sScrollV;
    public Image teamImage;
    public Sprite spriteOff;
    public Font selectedFont;
    public Font normalFont;
    public GameObject[] teamItems;
    bool runOnlyOnce;
    /// <summary>
    /// Starts at 50. onItemHighlighted compares it with the item count, so until an item is
    /// selected, a list of 50 or fewer teams blackens item 0 instead of the highlighted one.
    /// </summary>
    int selectedID = 50;

    /// <summary>
    /// Filled in Start(); Start(int) indexes it, so it must run after Start().
    /// </summary>
    string[] diffModes;

    /// <summary>
    /// Neither difficulty nor overIndex is assigned anywhere in this class, so both stay 0: "EASY"
    /// and overLimit[0].
    /// </summary>
    int difficulty;

    int overIndex;

    /// <summary>
    /// Kept across Start calls and used as the index of the shown team, its flag and its player
    /// model.
    /// </summary>
    int imageIndex;
    /// <summary>
    /// A separate list holding the same Team objects. Removing the user's team from tournamentTeams
    /// in next leaves it intact, so item indexes still map to the right teams.
    /// </summary>
    public List<Team> UITeams = new List<Team>();

    void Awake()
    {
        instance = this;
    }
    public void Start()
    {
        UITeams.Clear();
        foreach (Team t in TournamentManager.instance.currentTournamentConfig.tournamentTeams)
        {
            UITeams.Add(t);

        }


        // The earlier choice is restored only when imageIndex is already non-zero and the
        // remembered team is in the list; otherwise the first team is used. On the first run
        // imageIndex is 0, so the first team is always shown. If Start(3) ran before, the
        // remembered team's index, here 3, is found again.
        if (imageIndex != 0 && TournamentManager.instance.currentTournamentConfig.tournamentTeams.Contains(AllTeamData.atd.getTeamFromShortName(TournamentManager.instance.tempUserTeamName)))
        {
            imageIndex = TournamentManager.instance.currentTournamentConfig.tournamentTeams.IndexOf(AllTeamData.atd.getTeamFromShortName(TournamentManager.instance.tempUserTeamName));
        }
        else
        {
            imageIndex = 0;
        }


        matchSelectScreen.SetActive(false);
        diffModes = new string[3] { "EASY", "MEDIUM", "HARD" };
        TournamentManager.instance.currentTournamentConfig.difficulty = diffModes[difficulty];
        // Needs at least one entry in overLimit.
        TournamentManager.instance.currentTournamentConfig.oversInMatch = TournamentManager.instance.currentTournamentConfig.overLimit[overIndex];
        teamImage.sprite = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex].flag;

        teamName.text = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex].fullName;

        TournamentManager.instance.currentTournamentConfig.userTeam = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex];
        showPlayer(true);
        // Remembered so a later Start can find the same team again.
        TournamentManager.instance.tempUserTeamName = TournamentManager.instance.currentTournamentConfig.userTeam.teamName;
        generateView();

		AdSystem.instance.atAdSpot ("TournamentSetup");
    }

    /// <summary>
    /// Repeats Start's setup with an explicit team index but without refreshing UITeams or the ad
    /// call. i must be a valid index into tournamentTeams.
    /// </summary>
    public void Start(int i)
    {
        imageIndex = i;
        matchSelectScreen.SetActive(false);
        TournamentManager.instance.currentTournamentConfig.difficulty = diffModes[difficulty];
        TournamentManager.instance.currentTournamentConfig.oversInMatch = TournamentManager.instance.currentTournamentConfig.overLimit[overIndex];
        teamImage.sprite = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex].flag;

        teamName.text = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex].fullName;

        TournamentManager.instance.currentTournamentConfig.userTeam = TournamentManager.instance.currentTournamentConfig.tournamentTeams[imageIndex];
        showPlayer(true);
        TournamentManager.instance.tempUserTeamName = TournamentManager.instance.currentTournamentConfig.userTeam.teamName;
        generateView();
    }


    public void showPlayer(bool resetAnim)
    {
        MenuAnimation.instance.showPlayerTournament(imageIndex,resetAnim);
    }

    /// <summary>
    /// Builds one overs button per overLimit entry and one difficulty button per mode, labels them,
    /// and calls ButtonClick(0) on each, the same index 0 that Start wrote into the config. It then
    /// regenerates the team list with one item per team and labels it.
    /// </summary>
    public void generateView()
    {

        // for over limit................
        overLayout.setLayout(TournamentManager.instance.currentTournamentConfig.overLimit.Length, selectOversFunction);
        for (int i = 0; i < overLayout.childCount; i++)
        {
            overLayout.setText(i, TournamentManager.instance.currentTournamentConfig.overLimit[i].ToString());
        }
        overLayout.ButtonClick(0);
        difficultyLayout.setLayout(diffModes.Length, selectDifficultyFunction);

        for (int i = 0; i < difficultyLayout.childCount; i++)
        {
            difficultyLayout.setText(i, diffModes[i].ToString());
        }
        difficultyLayout.ButtonClick(0);

        sScrollV.ClearOldElement();

        // The item count comes from tournamentTeams, but the labels come from UITeams; the two
        // match when this runs from Start, right after UITeams is refilled.
        sScrollV.generateView(TournamentManager.instance.currentTournamentConfig.tournamentTeams.Count, onItemSelection, onItemHighlighted);
        setTeamsItem(sScrollV.getScrollItems());
        sScrollV.selectedIDCallback();
        sScrollV.tempAdjustments();

    }

    void setTeamsItem(GameObject[] newItem)
    {
        // teamItems ends up pointing to the array passed in, not a copy. UITeams must have at
        // least as many entries as newItem.
        teamItems = null;
        teamItems = new GameObject[newItem.Length];
        teamItems = newItem;
        for (int i = 0; i < newItem.Length; i++)
        {
            newItem[i].SetActive(true);

            newItem[i].GetComponentInChildren<Text>().text = UITeams[i].fullName.ToUpper();

        }

    }

    /// <summary>
    /// Stores the chosen team and its short name in the manager, records the index for
    /// highlighting, plays the click, then updates the display.
    /// </summary>
    void onItemSelection(int index)
    {
        
        TournamentManager.instance.currentTournamentConfig.userTeam = UITeams[index];
        TournamentManager.instance.tempUserTeamName = UITeams[index].teamName;

        selectedID = index;

        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
            
        }
        
        onItemHighlighted(index);
    }

    /// <summary>
    /// Shows the team's flag and player model, greys every name, then blackens the chosen one, or
    /// item 0 while selectedID is out of range.
    /// </summary>
    void onItemHighlighted(int index)
    {
        teamImage.sprite = UITeams[index].flag;
        MenuAnimation.instance.showPlayerTournament(index,false);
        for (int i = 0; i < teamItems.Length; i++)
        {
            teamItems[i].transform.Find("TeamName").GetComponent<Text>().color = Color.gray;
        }
        if (selectedID < teamItems.Length)
        {
            teamItems[index].transform.Find("TeamName").GetComponent<Text>().color = new Color(0f, 0f, 0f);
        }
        else
        {
            teamItems[0].transform.Find("TeamName").GetComponent<Text>().color = new Color(0f, 0f, 0f);
        }

    }


    #region HORIZONTAL BUTTONS LAYOUT FUNCTIONS

    /// <summary>
    /// Writes the chosen overs into the current config and refreshes the active
    /// Tournament.instance, if any, so it reflects the change.
    /// </summary>
    void selectOversFunction(int index)
    {
        Debug.LogError("SELECTED OVERS ---> " + TournamentManager.instance.currentTournamentConfig.overLimit[index]);
        TournamentManager.instance.currentTournamentConfig.oversInMatch = TournamentManager.instance.currentTournamentConfig.overLimit[index];
        if (Tournament.instance.isTournamentActive)
        {
            Tournament.instance.refresh();
        }

        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        }
    }

    /// <summary>
    /// Same flow as the overs callback, but for the difficulty text chosen from diffModes.
    /// </summary>
    void selectDifficultyFunction(int index)
    {
        TournamentManager.instance.currentTournamentConfig.difficulty = diffModes[index];

        if (Tournament.instance.isTournamentActive)
        {
            Tournament.instance.refresh();
        }
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        }

    }

    #endregion

    #region BUTTON CLICK FUNCTIONS

    /// <summary>
    /// Hides the screen through TournamentScrollView's reference; unlike that class's handler of
    /// the same name, it plays no sound.
    /// </summary>
    public void closeTSScreen()
    {
        TournamentScrollView.instance.tournamentTeamSelectionScreen.SetActive(false);
        MenuAnimation.instance.hidePlayers();
    }

    public void next()
    {
        matchSelectScreen.SetActive(true);
        MenuAnimation.instance.hidePlayers();
        // tempTeams receives the same list object, not a copy, so the removal below also removes
        // the user's team from tempTeams.
        TournamentManager.instance.currentTournamentConfig.tempTeams = TournamentManager.instance.currentTournamentConfig.tournamentTeams;
        foreach (Team team in TournamentManager.instance.currentTournamentConfig.tournamentTeams)
        {
            if (TournamentManager.instance.currentTournamentConfig.userTeam.teamName == team.teamName)
            {
                // break ends the loop right after Remove so the enumerator does not throw.
                TournamentManager.instance.currentTournamentConfig.tournamentTeams.Remove(team);
                break;
            }
        }

        TournamentMatchSelectionScrollView.instance.InitializeList(TournamentManager.instance.currentTournamentConfig.matchesCount);


        Debug.LogError("PointsTable.SetActive(false);");
        
        // Moves the points table's parent back to the origin before showing the table.
        TournamentMatchSelectionScrollView.instance.PointsTable.transform.parent.localPosition = Vector3.zero;
        TournamentMatchSelectionScrollView.instance.PointsTable.SetActive(true);
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
            
        }

		AdSystem.instance.atAdSpot ("MatchList");
    }

    /// <summary>
    /// In resumed mode this clears the flag, closes team selection and leaves tournament mode
    /// unless the tournament was won. Otherwise it restores the user's team that next removed and
    /// shows the player again. Both paths clear the match list and hide the screen.
    /// </summary>
    public void closeTMSScreen()
    {
        if (TournamentMatchSelectionScrollView.instance.hasSavedData)
        {
            TournamentMatchSelectionScrollView.instance.hasSavedData = false;
            closeTSScreen();
            if (!TournamentManager.instance.currentTournamentConfig.isTournamentWon)
            {
                LoadGameMenu.instance.BackFromTournamentMode();
            }
        }
        else
        {
            TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add(TournamentManager.instance.currentTournamentConfig.userTeam);
            MyDebug._log("SHOW PLAYER IN closeTMSScreen1");
            showPlayer(true);
        }

        TournamentMatchSelectionScrollView.instance.ClearOldElement();
        matchSelectScreen.SetActive(false);
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        }
    }


    public void scrollUpBtn()
    {
        sScrollV.scrollUpBtn();
    }

    public void scrollDownBtn()
    {
        sScrollV.scrollDownBtn();
    }


    #endregion


}
