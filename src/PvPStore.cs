/*
 * Fetches the store's coin packs behind a connectivity check, writes their names and coin counts
 * into the label arrays, and credits a bought pack by storing the wallet the server returns. Both
 * requests run as coroutines on PvPApisHandler with the user id and access token from PvPManager's
 * selfProfile, and the coin label is redrawn from PvPManager's wallet after each change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PvP store's coin packs: loads them from the server and credits a paid pack to the wallet.
/// </summary>
public class PvPStore : MonoBehaviour
{
    public static PvPStore instance;

    public GameObject topBarStoreScreen;
    public Text noOfCoinsText;
    public Text[] coinPackNames;
    public Text[] coinPackCoins;

    private void Awake()
    {
        instance = this;
    }

    public void getCoinPacksInfo()
    {
        // The handler is given the request, this method itself and OnBackBtn, with the message for
        // a missing connection.
        NoInternetHandler.NoInternetHandlerChoice(CoinPacksApiCall, getCoinPacksInfo, OnBackBtn, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void CoinPacksApiCall()
    {
        StartCoroutine(PvPApisHandler.instance.getCoinpacksInfo(PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            // The overlay is hidden on every reply, even an empty one.
            PvpLoadingScreen.instance.Hide();
            if (info == null)
                return;
            PvPManager.instance.coinpackInfo = info;
            // Only the shorter of the pack list and the name labels is filled: 5 packs and 4
            // labels write 4, and labels past the list keep their old text.
            for (int i = 0; i < info.coinPacks.Length && i < coinPackNames.Length; i++)
            {
                coinPackNames[i].text = info.coinPacks[i].name;
                coinPackCoins[i].text = info.coinPacks[i].noOfCoins.ToString();
            }
            RefreshCoins();
        }, error =>
        {
            // Only errors flagged isError hide the overlay and reach ErrorHandler, with OnBackBtn
            // as its action.
            if (error.isError)
            {
                PvpLoadingScreen.instance.Hide();
                NoInternetHandler.ErrorHandler(OnBackBtn, "", error.errorMsg);
            }
        }));
    }

    /// <summary>
    /// Credits a paid coin pack: the server adds its coins and answers with the wallet.
    /// </summary>
    public void BuyCoins(string productId)
    {
        StartCoroutine(PvPApisHandler.instance.buyCoinPack(productId, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, wallet =>
        {
            if (wallet == null)
                return;
            // The wallet is stored before RefreshCoins, which reads the count from it.
            PvPManager.instance.SetWallet(wallet);
            RefreshCoins();
            NotificationMessage.nm.ComeAndShow("COINS ADDED TO YOUR WALLET!");
        }, error =>
        {
            if (error.isError)
                NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
        }));
    }

    void RefreshCoins()
    {
        noOfCoinsText.text = PvPManager.instance.GetCoinsFromWallet().ToString();
    }

    public void OnBackBtn()
    {
        PvpLoadingScreen.instance.Hide();
        // Closes the store by hiding its parent object, then sets the dashboard to no screen and
        // redraws it.
        gameObject.transform.parent.gameObject.SetActive(false);
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
        LoadPvPDashBoardScreen.inst.RefreshDashboard();
    }
}
