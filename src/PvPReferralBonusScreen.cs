/*
 * Shows the player's referral code and the rewards earned through it, and claims those rewards.
 * ShowReferralScreen opens the screen and leaves the connection check to NoInternetHandler, which
 * runs ReferralApiCall, retries, or backs out through OnBackBtn. ReferralApiCall loads the
 * referral info first and then the bonus list. ClaimReward depends on that list and asks the
 * server for the chosen reward's bag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Share and earn: the player's referral code, and the rewards earned by friends who installed
/// through it; claiming one opens its bag on the bag reward screen.
/// </summary>
public class PvPReferralBonusScreen : MonoBehaviour
{
    public static PvPReferralBonusScreen instance;

    public GameObject referralScreen;
    public Text referralCodeText;
    public Text totalReferralsText;
    public Sprite rewardBagSprite;
    [System.NonSerialized]
    public CricketBagsRewardInfo bagRewardInfo;
    [System.NonSerialized]
    public ReferralInfo referralInfo;
    [System.NonSerialized]
    public PvPReferralBonus referralBonus;

    private void Awake()
    {
        instance = this;
    }

    public void ShowReferralScreen()
    {
        referralScreen.SetActive(true);
        NoInternetHandler.NoInternetHandlerChoice(ReferralApiCall, ShowReferralScreen, OnBackBtn, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void ReferralApiCall()
    {
        string userId = PvPManager.instance.selfProfile.userid;
        string token = PvPManager.instance.selfProfile.access_token;
        // The bonus request starts only inside the info callback, so the code text is set before
        // the totals. The loading screen is hidden when the bonus reply arrives or when OnError
        // runs.
        StartCoroutine(PvPApisHandler.instance.getReferralInfo(userId, token, info =>
        {
            if (info == null)
                return;
            referralInfo = info;
            referralCodeText.text = info.referId;
            StartCoroutine(PvPApisHandler.instance.getReferralBonus(userId, token, bonus =>
            {
                PvpLoadingScreen.instance.Hide();
                if (bonus == null)
                    return;
                referralBonus = bonus;
                totalReferralsText.text = bonus.totalReferrals.ToString();
            }, OnError));
        }, OnError));
    }

    /// <summary>
    /// Shared by both loads and the claim. A reply only hides the loading screen and shows the
    /// server's message when it is flagged isError.
    /// </summary>
    void OnError(pvpError error)
    {
        if (error.isError)
        {
            PvpLoadingScreen.instance.Hide();
            NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
        }
    }

    /// <summary>
    /// Claims the referral reward at this place in the list: its coins and its bag.
    /// </summary>
    public void ClaimReward(int index)
    {
        // Needs referralBonus from ReferralApiCall, and index must lie within its reward list.
        Reward reward = referralBonus.reward[index];
        PvpLoadingScreen.instance.Show();
        // Unlike a store purchase, the claim passes true and the receiver's id instead of false
        // and 0. The reply's wallet then replaces the one held.
        StartCoroutine(PvPApisHandler.instance.getCricketBagReward(reward.unlockedBag, true, reward.receiverId, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            PvpLoadingScreen.instance.Hide();
            if (info == null)
                return;
            bagRewardInfo = info;
            PvPManager.instance.SetWallet(info.wallet);
            PvpBagRewardUI.instance.ShowBag("REFERRAL BAG", rewardBagSprite);
            PvpBagRewardUI.instance.BagReady();
        }, OnError));
    }

    public void OnBackBtn()
    {
        PvpLoadingScreen.instance.Hide();
        referralScreen.SetActive(false);
        // Clears the dashboard's screen marker and redraws the dashboard.
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
        LoadPvPDashBoardScreen.inst.RefreshDashboard();
    }
}
