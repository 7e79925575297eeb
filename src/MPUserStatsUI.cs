/*
 * Fills the player's profile and stats panel. show opens the panel, draws the current profile and
 * subscribes to profile updates, then fetchUserStats draws the wallet and the stored stats and
 * requests fresh ones. Stats flow from UserHistory through setData into setMPUserStats' fields,
 * and then by position into the subTopBarText, midPanelText and bottomBarText arrays. hide removes
 * the profile subscription, so show and hide must be paired.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MPUserStatsUI : MonoBehaviour
{
    public static MPUserStatsUI instance;
    public Image mpTeamLogo;
    public Text currentWalletText;
    public Text teamNameText;
    public Text[] recentFormText;
    string mpUTeamLogoName;
    public GameObject panelGO;

    [Header("Text VAriable")]
    public Text[] subTopBarText;
    public Text[] midPanelText;
    public Text[] bottomBarText;

    [Header("Sub Top Bar")]
    public string mpUTeamName;
    public int totalWinCoins;

    [Header("Mid Bar")]
    public string gamesWon;
    public string winPercents;
    public string tournamentsWin;
    public int winningStreak;
    public List<string> recentForms;

    [Header("Bottom Bar")]
    public int noOf4s;
    public int noOf6s;
    public int noOf50s;
    public int noOf100s;
    public int noOfWkts;

    string[] newArray;

    void Awake()
    {
        instance = this;
    }

 

    /// <summary>
    /// Handles the stats response: a non-null history is drawn, and the JSON is then written under
    /// "User.Stats" for showCachedHistory to read on the next fetch.
    /// </summary>
    private void setHistoryData(UserHistory uHistory) {
        if (uHistory == null) {
            Debug.LogError("setHistoryData(uHistory)>> THIS SHOULD NOT BE REACHED >>> History isn't available");
        } else {
            setData(uHistory);
            Debug.Log("  << History >>>" + uHistory.stats.no_of_6s);
        }
        PlayerPrefs.SetString("User.Stats", JsonUtility.ToJson(uHistory));
    }

    public void show() {
        // Closing first runs the -= in hide, so a second show on an open panel does not add
        // fetchLocalUserProfile to onUpdate twice.
        if (panelGO.activeSelf) {
            hide();
        }
        panelGO.SetActive(true);
        instance.fetchUserStats();
        fetchLocalUserProfile(NkSessionMgr.mgr.profile);
        // Draws the current profile now, then redraws the logo and name whenever the profile
        // raises onUpdate after fetchUserProfile.
        NkSessionMgr.mgr.profile.onUpdate += fetchLocalUserProfile;
        NkSessionMgr.mgr.fetchUserProfile();
    }

    public void hide() {
        NkSessionMgr.mgr.profile.onUpdate -= fetchLocalUserProfile;
        // Clears the dashboard's current screen only while the dashboard is active.
        if (LoadMPDashBoardScreen.instance.gameObject.activeSelf) {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
        panelGO.SetActive(false);
    }
    public void closeButton()
    {
        hide();
    }

    public void fetchUserStats() {
        DataStorage.fetchUserStats(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, setHistoryData, handleError);
        setCurrentWalletText();
        // Draws the last stored history at once; setHistoryData redraws with the server copy when
        // it is delivered.
        showCachedHistory();
    }

    private void setData(UserHistory uHistory) {
        Debug.Log(uHistory.stats.no_of_4s + " " + uHistory.stats.no_of_6s + "  " + uHistory.stats.no_of_wkts);
        this.setMPUserStats(
        uHistory.stats.total_winnings,
        uHistory.stats.games_won + " Of " + uHistory.stats.total_games_played,
        (uHistory.stats.total_games_played > 0) ? ((int)((uHistory.stats.games_won * 100) / uHistory.stats.total_games_played)).ToString("F0") + " %" : "",
        uHistory.stats.tournaments_won.ToString(),
        uHistory.stats.winning_streak,
        uHistory.stats.recent_form, uHistory.stats.no_of_4s,
        uHistory.stats.no_of_6s,
        uHistory.stats.no_of_50s,
        uHistory.stats.no_of_100s,
        uHistory.stats.no_of_wkts
        );

        // Slot 0 of subTopBarText gets the team name and slot 1 the total winnings.
        setTopBarTexts(mpUTeamName, totalWinCoins.ToString());
        // Mid-panel slots, in order: games won, win percent, tournaments won and winning streak.
        setMidPanelTexts(gamesWon, winPercents, tournamentsWin, winningStreak.ToString());
        if (recentForms != null) {
            setRecentFormText(recentForms.ToArray());
        }
        // Bottom-bar slots, in order: fours, sixes, fifties, hundreds and wickets.
        setBottomBarTexts(noOf4s, noOf6s, noOf50s, noOf100s, noOfWkts);
    }
    void fetchLocalUserProfile(LocalUserProfile lup) {
        // Also caches the team name in mpUTeamName, so the next setData puts it in the top bar.
        mpTeamLogo.overrideSprite = LogoUtil.getLogo(lup.team_logo);
        teamNameText.text = lup.team_name;
        mpUTeamName = lup.team_name;
    }

    void showCachedHistory() {
        if (PlayerPrefs.HasKey("User.Stats")) {
            UserHistory userHistory = JsonUtility.FromJson<UserHistory>(PlayerPrefs.GetString("User.Stats"));
            setData(userHistory);
        }
    }
    private void handleError(Nakama.INError error) {

        Debug.Log("MPlayerStatsUI:handleError()>>    " + error.Message);
    }



    void setCurrentWalletText() {
        Debug.LogError("setCurrentWalletText>>>>");
        currentWalletText.text = MPWallet.instance._fetchMPWallet.walletValue;
    }

    /// <summary>
    /// Each entry i goes to recentFormText[i], so there must be at least as many text slots as form
    /// entries. "L" is drawn red, "W" green and "T" black; any other value keeps the slot's
    /// previous colour.
    /// </summary>
    void setRecentFormText(params string[] texts) {
        for (int i = 0; i < texts.Length; i++) {
            if (texts[i] == "L") {
                Color32 color1 = new Color32(255, 0, 0, 255);
                recentFormText[i].color = color1;
            } else if (texts[i] == "W") {
                Color32 color2 = new Color32(0, 128, 0, 255);
                recentFormText[i].color = color2;
            } else if (texts[i] == "T") {
                Color32 color3 = new Color32(0, 0, 0, 255);
                recentFormText[i].color = color3;
            }

            recentFormText[i].text = texts[i];
        }
    }
    /// <summary>
    /// These setters write by index, so each text array must have at least as many elements as
    /// values passed.
    /// </summary>
    void setTopBarTexts(params string[] texts) {
        for (int i = 0; i < texts.Length; i++) {
            subTopBarText[i].text = texts[i];
        }
    }
    void setMidPanelTexts(params string[] texts) {
        for (int i = 0; i < texts.Length; i++) {
            midPanelText[i].text = texts[i];
        }
    }

    void setBottomBarTexts(params int[] texts) {
        for (int i = 0; i < texts.Length; i++) {
            bottomBarText[i].text = texts[i].ToString();
        }
    }

    void setMpTeamNameText() {
        teamNameText.text = setTeamName();
    }


    /// <summary>
    /// Stores the values in fields; setData then draws them.
    /// </summary>
    public void setMPUserStats(

                                int totalWinCoins,
                                string gamesWon,
                                string winPer,
                                string tWins,
                                int wStreak,
                                List<string> recentForms,
                                int noof4s,
                                int noof6s,
                                int noof50s,
                                int noof100s,
                                int nofWkts) {

        this.totalWinCoins = totalWinCoins;
        this.gamesWon = gamesWon;
        winPercents = winPer;
        tournamentsWin = tWins;
        winningStreak = wStreak;
        this.recentForms = recentForms;
        noOf4s = noof4s;
        noOf6s = noof6s;
        noOf50s = noof50s;
        noOf100s = noof100s;
        noOfWkts = nofWkts;


    }




    /// <summary>
    /// Returns the team name stored by fetchLocalUserProfile.
    /// </summary>
    public string setTeamName() {
        return mpUTeamName;
    }

    public string setTeamLogoName() {
        return mpUTeamLogoName;
    }


}
