using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's cricket bags: loads the bags on sale and opens a bought one, whose cards join the
/// collection and show on the bag reward screen.
/// </summary>
public class PvPCricketBags : MonoBehaviour
{
    public static PvPCricketBags instance;

    public GameObject cricketBagsScreen;
    public Text[] bagNames;
    public Text[] bagPrices;
    public Sprite[] bagSprites;
    [System.NonSerialized]
    public CricketBagsInfo cricketBagsInfo;
    [System.NonSerialized]
    public CricketBagsRewardInfo lastReward;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the bag list, loading it from the server.
    /// </summary>
    public void OnTapCricketBag()
    {
        cricketBagsScreen.SetActive(true);
        NoInternetHandler.NoInternetHandlerChoice(CricketBagsApiCall, OnTapCricketBag, () => { cricketBagsScreen.SetActive(false); }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void CricketBagsApiCall()
    {
        StartCoroutine(PvPApisHandler.instance.getCricketbagsConfig(PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            PvpLoadingScreen.instance.Hide();
            if (info == null)
                return;
            cricketBagsInfo = info;
            for (int i = 0; i < info.cricketBags.Length && i < bagNames.Length; i++)
            {
                bagNames[i].text = info.cricketBags[i].name;
                bagPrices[i].text = info.cricketBags[i].price.ToString();
            }
        }, error =>
        {
            if (error.isError)
            {
                PvpLoadingScreen.instance.Hide();
                NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
            }
        }));
    }

    /// <summary>
    /// Buys the bag at this place in the list with coins; the server refuses when coins are short.
    /// </summary>
    public void BuyCricketBag(int index)
    {
        CricketBag bag = cricketBagsInfo.cricketBags[index];
        Sprite bagSprite = index < bagSprites.Length ? bagSprites[index] : null;
        PvpLoadingScreen.instance.Show();
        StartCoroutine(PvPApisHandler.instance.getCricketBagReward(bag.Id, false, 0, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, reward =>
        {
            PvpLoadingScreen.instance.Hide();
            if (reward == null)
                return;
            lastReward = reward;
            PvPManager.instance.SetWallet(reward.wallet);
            PvpBagRewardUI.instance.ShowBag(bag.name, bagSprite);
            PvpBagRewardUI.instance.ShowBagReward(bagSprite, reward);
        }, error =>
        {
            if (error.isError)
            {
                PvpLoadingScreen.instance.Hide();
                NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
            }
        }));
    }
}
