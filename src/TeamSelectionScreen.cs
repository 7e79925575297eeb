using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Team selection: two snapping lists of the offered teams, one for the user's side and one for
/// the opponent. The list callbacks keep the two chosen indexes into LoadGameMenu.teamDataArray.
/// </summary>
public class TeamSelectionScreen : MonoBehaviour
{
    public static TeamSelectionScreen instance;

    public SnappScrollingVertical ssvYourTeam;
    public SnappScrollingVertical ssvOpponentTeam;

    public int yourTeamSelectedID;
    public int opponentTeamSelectedID;

    public Text yourTeamName;
    public Text opponentTeamName;
    public Image yourTeamFlag;
    public Image opponentTeamFlag;

    Team[] teams;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Fills both lists with these teams; the first two teams start chosen.
    /// </summary>
    public void show(Team[] teams)
    {
        this.teams = teams;
        gameObject.SetActive(true);
        ssvYourTeam.generateView(teams.Length, onYourTeamSelected, onYourTeamSelected);
        ssvOpponentTeam.generateView(teams.Length, onOpponentTeamSelected, onOpponentTeamSelected);
        fillItems(ssvYourTeam);
        fillItems(ssvOpponentTeam);
        onYourTeamSelected(0);
        // The opponent's list starts on its team, so that a scroll moves on from the team shown.
        int opponent = teams.Length > 1 ? 1 : 0;
        ssvOpponentTeam.selectedPanID = opponent;
        ssvOpponentTeam.transform.localPosition = -ssvOpponentTeam.getScrollItems()[opponent].transform.localPosition;
        onOpponentTeamSelected(opponent);
    }

    void fillItems(SnappScrollingVertical list)
    {
        GameObject[] items = list.getScrollItems();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].name = teams[i].teamName;
            Text label = items[i].GetComponentInChildren<Text>();
            if (label != null) label.text = teams[i].fullName;
            Image flag = items[i].GetComponentInChildren<Image>();
            if (flag != null) flag.sprite = teams[i].flag;
        }
    }

    public void onYourTeamSelected(int id)
    {
        yourTeamSelectedID = id;
        yourTeamName.text = teams[id].fullName;
        yourTeamFlag.sprite = teams[id].flag;
    }

    public void onOpponentTeamSelected(int id)
    {
        opponentTeamSelectedID = id;
        opponentTeamName.text = teams[id].fullName;
        opponentTeamFlag.sprite = teams[id].flag;
    }

    /// <summary>
    /// Confirms the two sides.
    /// </summary>
    public void next()
    {
        Match.mmd.yourTeam = teams[yourTeamSelectedID];
        Match.mmd.opponentTeam = teams[opponentTeamSelectedID];
        gameObject.SetActive(false);
        // The custom tour's team selection goes on to its series settings.
        if (LoadGameMenu.instance.backFromScreen == "CustomTourDashboard")
        {
            CustomTourUI.instance.loadSeriesSettings();
            return;
        }
        LoadGameMenu.instance.loadSquadScreen();
    }

    public void back()
    {
        ssvYourTeam.selectedPanID = 0;
        ssvOpponentTeam.selectedPanID = 0;
        LoadGameMenu.instance.ma.hidePlayers();
        LoadGameMenu.instance.getMenuBack();
    }
}
