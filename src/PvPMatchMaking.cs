using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds an opponent on the game server for the saved team, then shows the fixture (both players)
/// and sets up the PvP match with both teams.
/// </summary>
public class PvPMatchMaking : MonoBehaviour
{
    public static PvPMatchMaking inst;

    public GameObject pvpMatchFixtureScreen;
    public Text userNameText;
    public Text oppoNameText;
    public Text userStarsText;
    public Text oppoStarsText;
    public Sprite oppoProfileImageFB;

    [System.NonSerialized]
    public MatchMakingInfo matchMakingInfo;
    [System.NonSerialized]
    public Team opponentTeam;

    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// The play button; the server refuses when there is no team or energy is short.
    /// </summary>
    public void OnPlayMatchBtn()
    {
        NoInternetHandler.NoInternetHandlerChoice(MatchMakingApiCall, OnPlayMatchBtn, () => { }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void MatchMakingApiCall()
    {
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.MATCHMAKING;
        StartCoroutine(PvPApisHandler.instance.sendMatchMakingRequest(PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            PvpLoadingScreen.instance.Hide();
            if (info != null)
                OnMatchFound(info);
        }, error =>
        {
            if (error.isError)
            {
                PvpLoadingScreen.instance.Hide();
                LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
                NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
            }
        }));
    }

    void OnMatchFound(MatchMakingInfo info)
    {
        matchMakingInfo = info;
        PvPManager.instance.opponentProfile = info.oppProfile;
        EnergySystemHandler.instance.SetEnergy(info.energySystem);
        PvPManager.instance.gameData.metadata.energySystem = info.energySystem;

        userNameText.text = PvPManager.instance.gameData.userProfile.name;
        oppoNameText.text = info.oppProfile.name;
        if (userStarsText != null)
            userStarsText.text = PvPManager.instance.gameData.userProfile.stars.ToString();
        if (oppoStarsText != null)
            oppoStarsText.text = info.oppProfile.stars.ToString();

        PvPManager.instance.yourTeamCards = PvPManager.instance.getPlayerCardsFromKeynameFromCardCollection(PvPManager.instance.gameData.strategy.team);
        PvPManager.instance.setupYourTeam();
        setupOpponentTeam();
        if (Match.mmd != null)
        {
            Match.mmd.yourTeam = PvPManager.instance.yourTeam;
            Match.mmd.opponentTeam = opponentTeam;
            Match.mmd.isPVPMatch = true;
            Match.mmd.noOfOvers = info.pvpMatch.noOfOvers;
            Match.mmd.difficulty = info.pvpMatch.difficulty;
            Match.mmd.matchUniqueKey = info.pvpMatch.matchId;
        }
        pvpMatchFixtureScreen.SetActive(true);
    }

    void setupOpponentTeam()
    {
        string[] team = matchMakingInfo.oppStrategy.team;
        List<PlayerInfo> players = new List<PlayerInfo>();
        int captainIndex = 0;
        for (int i = 0; i < team.Length; i++)
        {
            PlayerInfo info = PvPManager.instance.getPlayerInfoFromKeyName(team[i]);
            if (info == null)
                continue;
            if (team[i] == matchMakingInfo.oppStrategy.captain)
                captainIndex = players.Count;
            players.Add(info.getCopy());
        }
        string name = matchMakingInfo.oppProfile.name;
        opponentTeam = new Team(name, name, players.ToArray(), matchMakingInfo.oppStrategy.bowlingOrder ?? new string[0], null, null, captainIndex, 0, 0, 0, 0);
    }

    /// <summary>
    /// The opponent's card for the keyname, from the cards the matchmaking reply sent.
    /// </summary>
    public Card getPlayerCardFromKeynameFromOppoCardCollection(string keyname)
    {
        for (int i = 0; i < matchMakingInfo.oppTeamCards.Count; i++)
        {
            if (matchMakingInfo.oppTeamCards[i].keyname == keyname)
                return matchMakingInfo.oppTeamCards[i];
        }
        return null;
    }
}
