using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The PvP session and its data: who is logged in, the game data, the card collection, the team
/// being built (cards, captain, bowling order), wallet, coin packs, leagues, the match result still
/// waiting to reach the server, and the lookups from a card's keyname to its card and player.
/// </summary>
public class PvPManager : MonoBehaviour
{
    public static PvPManager instance;

    /// <summary>
    /// The server's code for a login whose account doesn't exist yet; the player is then registered.
    /// </summary>
    public const long userNotFoundCode = 404;
    const string pendingResultKey = "PvPPendingMatchResult";

    public RegisterationRequest userProfileForLogin = new RegisterationRequest();
    [System.NonSerialized]
    public UserProfile selfProfile;
    [System.NonSerialized]
    public UserProfile opponentProfile;
    /// <summary>
    /// The server's game data; until it loads, an empty one (no Google id, no team).
    /// </summary>
    public GameData gameData;
    public CardCollection cardCollection = new CardCollection();
    public CoinPacksInfo coinpackInfo = new CoinPacksInfo { coinPacks = new CoinPack[0] };
    public PvPLeagueSystem ls = new PvPLeagueSystem(new List<League>());

    public List<string> selectedCards = new List<string>();
    public List<string> selectedBowlerCards = new List<string>();
    public List<string> selectedTempCards = new List<string>();
    public string teamCaptain;
    public Card[] yourTeamCards = new Card[0];
    /// <summary>
    /// The saved team as a match team (copies of the players, in batting order), built by
    /// setupYourTeam.
    /// </summary>
    [System.NonSerialized]
    public Team yourTeam;

    public bool isDataRetrieving;
    public bool isUserPlayingPvPMode;
    public bool isUserInstallByReferral;
    public bool isBranchSDKReady;
    /// <summary>
    /// The id of the player whose referral link brought this install, when there is one.
    /// </summary>
    public string referralSenderId = "";

    public Sprite userProfilePic;
    public Sprite oppoProfilePic;

    /// <summary>
    /// The last error the server answered a login or data load with (null when it went well).
    /// </summary>
    [System.NonSerialized]
    public pvpError lastError;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    #region Login and data

    /// <summary>
    /// The button's action: logs in (registering a new player), loads the data, then opens the PvP
    /// dashboard, or shows the server's message.
    /// </summary>
    public void PvpLoginApiCall()
    {
        StartCoroutine(loginAndOpenDashboard());
    }

    IEnumerator loginAndOpenDashboard()
    {
        isDataRetrieving = true;
        yield return StartCoroutine(loginOrRegister());
        PvpLoadingScreen.instance.Hide();
        if (lastError == null)
        {
            LoadGameMenu.instance.showPvPDashBoardScreen();
        }
        else
        {
            isUserPlayingPvPMode = false;
            if (lastError.errorCode >= 400 && lastError.errorCode < 1000)
                NoInternetHandler.ErrorHandler(() => { }, "", lastError.errorMsg);
            else
                NoInternetHandler.NoResponseHandler(PvpLoginApiCall, () => { }, "SERVER RESPONSE ERROR", "OOPS! AN UNEXPECTED ERROR OCCURRED. PLEASE TRY AGAIN LATER!");
        }
    }

    /// <summary>
    /// Logs in with userProfileForLogin, registering the player when the server doesn't know the
    /// account, then loads game data (sending any pending match result with it), the card
    /// collection, the leagues and the coin packs. isDataRetrieving is cleared at the end.
    /// </summary>
    public IEnumerator loginOrRegister()
    {
        isDataRetrieving = true;
        lastError = null;
        UserProfile profile = null;
        pvpError error = null;
        yield return StartCoroutine(PvPApisHandler.instance.login(userProfileForLogin, p => profile = p, e => error = e));
        if (profile == null && error != null && error.errorCode == userNotFoundCode)
        {
            error = null;
            yield return StartCoroutine(PvPApisHandler.instance.registeration(userProfileForLogin, p => profile = p, e => error = e));
        }
        if (profile == null)
        {
            lastError = error;
            isDataRetrieving = false;
            yield break;
        }
        selfProfile = profile;
        SavePrefs();

        yield return StartCoroutine(loadGameData());
        if (lastError == null)
        {
            yield return StartCoroutine(loadCardCollection());
            yield return StartCoroutine(loadLeagues());
            yield return StartCoroutine(loadCoinPacks());
            if (isUserInstallByReferral && !string.IsNullOrEmpty(referralSenderId))
            {
                yield return StartCoroutine(PvPApisHandler.instance.isInstalledFromReferral(referralSenderId, selfProfile.userid, selfProfile.access_token, done =>
                {
                    if (done)
                        isUserInstallByReferral = false;
                }, e => { }));
            }
        }
        isDataRetrieving = false;
    }

    IEnumerator loadGameData()
    {
        bool sentPending = GetMatchUpdatePending;
        yield return StartCoroutine(PvPApisHandler.instance.getGameData(selfProfile.userid, selfProfile.access_token, data =>
        {
            if (data == null)
                return;
            gameData = data;
            if (gameData.strategy == null)
                gameData.strategy = new Strategy();
            if (sentPending)
                ClearPendingResult();
            selectedCards = gameData.strategy.team != null ? new List<string>(gameData.strategy.team) : new List<string>();
            selectedBowlerCards = gameData.strategy.bowlingOrder != null ? new List<string>(gameData.strategy.bowlingOrder) : new List<string>();
            teamCaptain = gameData.strategy.captain;
            if (EnergySystemHandler.instance != null)
                EnergySystemHandler.instance.SetEnergy(gameData.metadata.energySystem);
            if (LoadPvPDashBoardScreen.inst != null)
                LoadPvPDashBoardScreen.inst.RefreshDashboard();
        }, e => { if (e.isError) lastError = e; }));
    }

    IEnumerator loadCardCollection()
    {
        yield return StartCoroutine(PvPApisHandler.instance.getCardCollection(selfProfile.userid, selfProfile.access_token, cards =>
        {
            if (cards == null)
                return;
            cardCollection.cards = cards;
            if (gameData != null && gameData.strategy.team != null)
            {
                yourTeamCards = getPlayerCardsFromKeynameFromCardCollection(gameData.strategy.team);
                setupYourTeam();
            }
        }, e => { if (e.isError) lastError = e; }));
    }

    IEnumerator loadLeagues()
    {
        yield return StartCoroutine(PvPApisHandler.instance.getLeagueInfo(selfProfile.userid, selfProfile.access_token, info =>
        {
            if (info == null)
                return;
            ls = new PvPLeagueSystem(info.leagues);
            ls.currentLeague = ls.getLeague(info.curentLeagueName);
        }, e => { if (e.isError) lastError = e; }));
    }

    IEnumerator loadCoinPacks()
    {
        yield return StartCoroutine(PvPApisHandler.instance.getCoinpacksInfo(selfProfile.userid, selfProfile.access_token, info =>
        {
            if (info != null)
                coinpackInfo = info;
        }, e => { if (e.isError) lastError = e; }));
    }

    /// <summary>
    /// Fetches the card collection into memory (used when entering PvP with none held).
    /// </summary>
    public void CardCollectionCaching()
    {
        if (selfProfile == null)
            return;
        StartCoroutine(loadCardCollection());
    }

    public void SavePrefs()
    {
        PlayerPrefs.Save();
    }

    #endregion

    #region Wallet

    public int GetCoinsFromWallet()
    {
        if (gameData == null || gameData.metadata == null || gameData.metadata.wallet == null)
            return 0;
        return gameData.metadata.wallet.coins;
    }

    public void SetWallet(Wallet wallet)
    {
        if (wallet == null || gameData == null)
            return;
        gameData.metadata.wallet = wallet;
    }

    /// <summary>
    /// Credits a paid coin pack: the server adds its coins to the wallet.
    /// </summary>
    public void BuyCoins(string productId)
    {
        StartCoroutine(PvPApisHandler.instance.buyCoinPack(productId, selfProfile.userid, selfProfile.access_token, wallet =>
        {
            if (wallet != null)
                SetWallet(wallet);
        }, e =>
        {
            if (e.isError)
                NoInternetHandler.ErrorHandler(() => { }, "", e.errorMsg);
        }));
    }

    #endregion

    #region Pending match result

    /// <summary>
    /// True while a finished match's result has not reached the server.
    /// </summary>
    public bool GetMatchUpdatePending
    {
        get { return PlayerPrefs.HasKey(pendingResultKey); }
    }

    public void SetPendingResult(MatchResultRequest mrr)
    {
        PlayerPrefs.SetString(pendingResultKey, JsonConvert.SerializeObject(mrr));
        SavePrefs();
    }

    public void ClearPendingResult()
    {
        PlayerPrefs.DeleteKey(pendingResultKey);
        SavePrefs();
    }

    /// <summary>
    /// The pending result in the same keys updateMatchResult sends.
    /// </summary>
    public Dictionary<string, object> GetPendingResultRequest()
    {
        MatchResultRequest mrr = JsonConvert.DeserializeObject<MatchResultRequest>(PlayerPrefs.GetString(pendingResultKey));
        return new Dictionary<string, object>
        {
            { "runsScored", mrr.runsScored },
            { "ballsFaced", mrr.ballsFaced },
            { "noOf4s", mrr.noOf4s },
            { "noOf6s", mrr.noOf6s },
            { "noOf50s", mrr.noOf50s },
            { "noOf100s", mrr.noOf100s },
            { "status", mrr.status },
            { "match_id", mrr.match_id },
        };
    }

    #endregion

    #region Cards and players

    public bool IsCardInCollection(string keyname, int level)
    {
        for (int i = 0; i < cardCollection.cards.Count; i++)
        {
            if (cardCollection.cards[i].keyname == keyname && cardCollection.cards[i].level == level)
                return true;
        }
        return false;
    }

    public Card getPlayerCardFromKeynameFromCardCollection(string keyname)
    {
        for (int i = 0; i < cardCollection.cards.Count; i++)
        {
            if (cardCollection.cards[i].keyname == keyname)
                return cardCollection.cards[i];
        }
        return null;
    }

    /// <summary>
    /// The cards for the keynames, in the keynames' order; a keyname not in the collection is
    /// left out.
    /// </summary>
    public Card[] getPlayerCardsFromKeynameFromCardCollection(string[] keynames)
    {
        List<Card> cards = new List<Card>();
        for (int i = 0; i < keynames.Length; i++)
        {
            Card card = getPlayerCardFromKeynameFromCardCollection(keynames[i]);
            if (card != null)
                cards.Add(card);
        }
        return cards.ToArray();
    }

    /// <summary>
    /// The PvP copy of the player (AllPlayerData.pvpAllPlayerInfos), or null for an unknown keyname.
    /// </summary>
    public PlayerInfo getPlayerInfoFromKeyName(string keyname)
    {
        PlayerInfo info;
        if (keyname != null && AllPlayerData.pvpAllPlayerInfos.TryGetValue(keyname, out info))
            return info;
        return null;
    }

    public PlayerInfo getPlayerInfoFromCard(Card card)
    {
        return getPlayerInfoFromKeyName(card.keyname);
    }

    public PlayerInfo[] getPlayerInfosFromKeyName(List<string> keynames)
    {
        PlayerInfo[] infos = new PlayerInfo[keynames.Count];
        for (int i = 0; i < keynames.Count; i++)
            infos[i] = getPlayerInfoFromKeyName(keynames[i]);
        return infos;
    }

    /// <summary>
    /// Builds the match team from yourTeamCards: copies of the players in batting order, the saved
    /// bowling order and the captain.
    /// </summary>
    public void setupYourTeam()
    {
        if (yourTeamCards == null || yourTeamCards.Length == 0)
            return;
        PlayerInfo[] players = new PlayerInfo[yourTeamCards.Length];
        int captainIndex = 0;
        for (int i = 0; i < yourTeamCards.Length; i++)
        {
            players[i] = getPlayerInfoFromCard(yourTeamCards[i]).getCopy();
            if (yourTeamCards[i].keyname == teamCaptain)
                captainIndex = i;
        }
        string teamName = gameData.userProfile.name;
        string[] bowlingOrder = gameData.strategy.bowlingOrder ?? new string[0];
        yourTeam = new Team(teamName, teamName, players, bowlingOrder, null, null, captainIndex, 0, 0, 0, 0);
    }

    #endregion

    #region Referral

    /// <summary>
    /// The referral links' SDK is not on this platform: it is ready at once.
    /// </summary>
    public void initBranchSDK()
    {
        isBranchSDKReady = true;
    }

    /// <summary>
    /// The cash-league refer code would go to the referral links' SDK, which is not on this platform.
    /// </summary>
    public void updateECLReferral(string referCode)
    {
    }

    #endregion
}
