/*
 * Builds the hall-of-fame leaderboard from the hall-of-fame result already stored on
 * CashLeagueApiHandler, and nothing here fetches it. The first three entries go into the fixed
 * medal slots, later entries get rows instantiated under content, and the current user's own row
 * is filled separately. GenerateViewForHallOfFame caches the payload in tempHallOfFameData before
 * TopThreePlayers and SetUserStats read it. EnableHallOfFame and DisableHallOfFame switch the
 * panel and the dashboard campaign screen in opposite directions and record the current screen.
 */
using UnityEngine;
using UnityEngine.Events;


public class CLHallOfFame : MonoBehaviour
{
    public static CLHallOfFame instance;
    public GameObject hallOfFamePanel;
    public Transform content;
    public CashLeagueFameUserRank rankItem;
    public CashLeagueFameUserRank[] topThree;

    private CashLeagueHallOfFameData tempHallOfFameData;

    [SerializeField] private GameObject motivationPanel;
    [SerializeField] private CashLeagueFameUserRank userStats;

    void Start()
    {
        instance = this;
    }

    void DestroyOldELements()
    {
        // Destroy is deferred until the end of the frame, so childCount does not shrink while this
        // loop runs and every old row is reached.
        for (int i = 0; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }
    }

    #region View GENERATIONS
    public void GenerateViewForHallOfFame()
    {
        ECLDashboard.instance.CampaignScreen.SetActive(false);
        DestroyOldELements();
        tempHallOfFameData = CashLeagueApiHandler.instance.cashLeagueHallOfFame.Result.payload;
        // A null fameHistory is handled the same as an empty one.
        if (tempHallOfFameData.fameHistory == null || tempHallOfFameData.fameHistory.Length == 0) {
            motivationPanel.Show();
            ResetMedalRanks();
            SetUserStats(tempHallOfFameData.userStats);
            return;
        }
        TopThreePlayers();
        // From index 3 on, each entry gets a row labelled with its index plus one, so
        // fameHistory[3] shows as #4; with one to three entries only the medal slots are filled
        // and the motivation panel is shown.
        if (tempHallOfFameData.fameHistory.Length > 3)
        {
            for (int i = 3; i < tempHallOfFameData.fameHistory.Length; i++)
            {
                CashLeagueFameUserRank temp = Instantiate(rankItem, content);
                temp.Set(tempHallOfFameData.fameHistory[i], i + 1);
            }
            SetUserStats(tempHallOfFameData.userStats);
        }
        else {
            motivationPanel.Show();
            SetUserStats(tempHallOfFameData.userStats);
        }
    }

    private void SetUserStats(UserStatsHOF _userStats) {
        if (_userStats != null)
        {
            if (_userStats.rank <= 3 && _userStats.rank > 0)
            {
                ECLShare.instance.Show(SharePoint.HOF_3);
            }
            // The user's own row appears only when their rank lies beyond the listed entries, e.g.
            // rank 12 with 10 entries; rank 5 is already in the list, so the row is hidden.
            if (_userStats.rank > (tempHallOfFameData.fameHistory?.Length ?? 0))
            {
                userStats.gameObject.Show();
                userStats.Set(_userStats);
                return;
            }
            else
            {
                userStats.gameObject.Hide();
            }
        }
        else
        {
            // Without stats from the server the row is filled from the profile with rank 0, which
            // Set shows as " - ".
            userStats.Set(new UserStatsHOF() { name = CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName, 
                rank = 0,
                walletAllTimeBalance = CashLeagueContestHandler.instance.userProfile.Result.payload.walletAllTimeBalance.ToString() });
        }
    }

    private void ResetMedalRanks()
    {
        foreach (var rank in topThree)
        {
            rank.Set();
        }
    }

    public void TopThreePlayers()
    {
        int _len;

        // _len is the entry count capped at 3; with 2 entries, slots 0 and 1 show players and slot
        // 2 gets the N/A placeholder.
        if (tempHallOfFameData.fameHistory.Length < 3)
        {
            _len = tempHallOfFameData.fameHistory.Length;
        }
        else
        {
            _len = 3;
        }
        for (int i = 0; i < 3; i++)
        {
            if (i < _len)
            {
                topThree[i].Set(tempHallOfFameData.fameHistory[i],-1,true);
            }
            else
            {
                topThree[i].Set();
            }
        }
    }
    #endregion

    #region BUTTON_EVENTS
    public void EnableHallOfFame()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.HALLOFFAMESCREEN;
        hallOfFamePanel.SetActive(true);
        GenerateViewForHallOfFame();
    }

    public void DisableHallOfFame()
    {
        Debug.Log("Disable Hall of fame ==");
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
        PvpLoadingScreen.instance.Hide();
        hallOfFamePanel.SetActive(false);
        ECLDashboard.instance.CampaignScreen.SetActive(true);
    }


    #endregion
}
