/*
 * Runs in-app purchases through the Prime31 Google Play billing plugin. At startup it connects to
 * billing and asks for owned products and their prices. Button handlers start a purchase of a coin
 * pack, ad removal or a tournament unlock. The plugin reports results as static events, which
 * OnEnable subscribes to and OnDisable removes: queryInventorySucceededEvent caches prices and
 * replays owned purchases, and purchaseSucceededEvent grants them. Unlocks are kept as PlayerPrefs
 * strings set to "true", while coin products are consumed and credited through the PvP store and
 * the wallet. Start must fill the parallel config arrays before the wallet path in
 * purchaseSucceededEvent can match a product.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// Awake stores the instance in the static sm so other code can reach the store through
/// StoreManager.sm; a second StoreManager would overwrite that reference.
/// </summary>
public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// Maps a product id to the price string from the billing query. queryInventorySucceededEvent
    /// fills and refreshes it, and getPriceProduct reads it. The 7 is only an initial capacity; the
    /// dictionary grows past it.
    /// </summary>
    public Dictionary<string, string> inventoryItemPrices = new Dictionary<string ,string>(7);
	/// <summary>
	/// The product ids are serialized fields, so values set in the Unity inspector replace these
	/// initializers. The buy methods and handlers compare against the fields, not the literals.
	/// </summary>
	[SerializeField]
	private string com_nordaro_epiccricket_coin4 = "com.nordaro.epiccricket.coin4";

    /// <summary>
    /// Field names and product ids are numbered differently: the coin2 field holds the coin5 id and
    /// the coin3 field holds the coin6 id. With the default values these are the same ids as
    /// bundleOfCoins and bagOfCoins below.
    /// </summary>
    [SerializeField]
    private string com_nordaro_epiccricket_coin2 = "com.nordaro.epiccricket.coin5";
    [SerializeField]
    private string com_nordaro_epiccricket_coin3 = "com.nordaro.epiccricket.coin6";
    
	[SerializeField]
	private string com_nordaro_epiccricket_removead = "com.nordaro.epiccricket.removead1";
	
    [SerializeField]
    private string com_nordaro_epiccricket_unclockAsianCup = "com.nordaro.epiccricket.asiancup";
	
	[SerializeField]
	private string com_nordaro_epiccricket_unclockChampionsCup = "com.nordaro.epiccricket.championscup";

    [SerializeField]
    private string com_nordaro_epiccricket_unclockWorldCup = "com.nordaro.epiccricket.worldcup2015";

    [SerializeField]
    private string com_nordaro_epiccricket_unclockWorldCup2019 = "com.nordaro.epiccricket.worldcup2019";
    
	[SerializeField]
	private string com_nordaro_epiccricket_unclockIPL = "com.nordaro.epiccricket.indiat20league";

    /// <summary>
    /// With the default values these three share ids with the coin4, coin2 and coin3 fields. A pack
    /// bought through buyCoinPack1 to buyCoinPack3 is therefore handled by the pilesOfCoins,
    /// bundleOfCoins and bagOfCoins branches of the purchase handlers.
    /// </summary>
    [SerializeField] private string com_nordaro_epiccricket_pilesOfCoins = "com.nordaro.epiccricket.coin4";
    [SerializeField] private string com_nordaro_epiccricket_bundleOfCoins = "com.nordaro.epiccricket.coin5";
    [SerializeField] private string com_nordaro_epiccricket_bagOfCoins = "com.nordaro.epiccricket.coin6";


    public string coinPack1Price;
    public string coinPack2Price;
    public string coinPack3Price;
    public string removeAdsPrice;
    public int coinsInPack1;
    public int coinsInPack2;
    public int coinsInPack3;

    public Text coins1Text;
    public Text coins2Text;
    public Text coins3Text;
    public Text coinPack1PriceText;
    public Text coinPack2PriceText;
    public Text coinPack3PriceText;
    public GameObject noAdsButton;
    public GameObject restoreButton;
    /// <summary>
    /// These are parallel arrays filled in Start from IAPStoreManager.instance.storeDataConfig.
    /// Index i of iapKeysName, coinsInPack and iapPacksName describes the same pack, and
    /// purchaseSucceededEvent uses that shared index to find the coin amount and pack name for a
    /// product id.
    /// </summary>
    public string[] iapKeysName;
    public int[] coinsInPack;
    public string[] iapPacksName;
    public Text currentCoinText;
    public static StoreManager sm;
    /// <summary>
    /// getFreeCoinsBtn activates this panel; nothing in this class hides it again.
    /// </summary>
    public GameObject freeCoinsPanel;

    /// <summary>
    /// Awake runs before Start, so the billing plugin is initialised and the inventory query is
    /// sent before the config arrays exist.
    /// </summary>
    void Awake()
    {
        sm = this;
        // The other GoogleIAB calls follow init. Automatic signature verification in the plugin is
        // switched off on the next line.
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
        GoogleIAB.setAutoVerifySignatures(false);
        MyDebug._log("com_nordaro_epiccricket_unclockAsianCup", com_nordaro_epiccricket_unclockAsianCup);
        // These are the product ids sent with the inventory query. The answer comes back through
        // queryInventorySucceededEvent, which caches each returned price and reapplies any
        // purchase still owned.
        string[] skus = { com_nordaro_epiccricket_removead, com_nordaro_epiccricket_unclockAsianCup, com_nordaro_epiccricket_unclockChampionsCup, com_nordaro_epiccricket_unclockWorldCup, com_nordaro_epiccricket_unclockIPL, 
                          com_nordaro_epiccricket_pilesOfCoins, com_nordaro_epiccricket_bundleOfCoins,com_nordaro_epiccricket_bagOfCoins
            };
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        queryInventory(skus);
        // GetString returns "false" here when the key was never set. Both branches only log; the
        // removeads flag is acted on in the purchase handlers.
        string _removeadsPre = PlayerPrefs.GetString("removeads", "false");
        if (_removeadsPre == "false")
        {
            MyDebug._log(":::");
        }
        else
        {
            MyDebug._log(":::CC");
        }
        // The restore button is hidden on every launch; restorePurchases itself only plays a sound
        // and logs.
        restoreButton.SetActive(false);
    }

    /// <summary>
    /// Logs each id and then passes the whole array to the plugin unchanged. skus must not be null
    /// because its Length is read; an empty array still sends the query.
    /// </summary>
    public void queryInventory(string[] skus)
    {
        for (int i = 0; i < skus.Length; i++)
        {
            MyDebug._log("skus length", skus[i]);
        }
        GoogleIAB.queryInventory(skus);
    }

    /// <summary>
    /// Subscribes to every billing event this class handles. OnDisable removes exactly the same
    /// set, so a disabled store receives no callbacks.
    /// </summary>
    void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        MyDebug._log("OnEnable: StoreManager");

    }
		
	/// <summary>
	/// Mirrors the OnEnable subscriptions one for one. Static events hold a reference to each
	/// subscribed handler, so without this they would keep calling this component after it is
	/// disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        MyDebug._log("OnDisable: StoreManager");
    }
	
	// Use this for initialization
	void Start()
    {
        // The three arrays are sized from the config length and filled index by index, so all
        // three share one indexing. IAPStoreManager.instance must exist by the time Start runs.
        iapKeysName = new string[IAPStoreManager.instance.storeDataConfig.Length];
        coinsInPack = new int[IAPStoreManager.instance.storeDataConfig.Length];
        iapPacksName = new string[IAPStoreManager.instance.storeDataConfig.Length];

        for (int i = 0; i < IAPStoreManager.instance.storeDataConfig.Length; i++)
        {
            iapKeysName[i] = IAPStoreManager.instance.storeDataConfig[i].iapKeyName;
            coinsInPack[i] = IAPStoreManager.instance.storeDataConfig[i].coinAmount;
            iapPacksName[i] = IAPStoreManager.instance.storeDataConfig[i].packName;
        }

        MyDebug._log("INSIDE START OF StoreManager MANAGEMENT");
        // Consumes the three coin products at start so a coin purchase left owned can be bought
        // again. The ids are literals rather than the serialized fields, so inspector changes to
        // those fields do not reach this list.
        string[] _cIap = new string[3];
        _cIap[0] = "com.nordaro.epiccricket.coin4";
        _cIap[1] = "com.nordaro.epiccricket.coin5";
        _cIap[2] = "com.nordaro.epiccricket.coin6";
        GoogleIAB.consumeProducts(_cIap);
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Returns "" for an id the query has not reported or whose price came back null or empty, so
    /// callers can show the result directly. For example, every id gives "" until the inventory
    /// query answers.
    /// </summary>
    public string getPriceProduct(string productId)
    {
        if (!inventoryItemPrices.ContainsKey(productId))
        { return ""; }
        var _price = inventoryItemPrices[productId];

        if (string.IsNullOrEmpty(_price))
        { return ""; }
        return _price;
    }
    /// <summary>
    /// First refreshes the price cache from skus, then walks every purchase the account still owns
    /// and reapplies it. Coin products are consumed and credited through PvPManager, and the ad and
    /// tournament flags are set in PlayerPrefs. Each purchase is then handed to
    /// purchaseSucceededEvent.
    /// </summary>
    public void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (GoogleSkuInfo sku in skus)
        {
            // Remove then Add replaces the price, because Dictionary.Add throws when the key is
            // already present. A second inventory query therefore overwrites old prices instead of
            // failing.
            if (inventoryItemPrices.ContainsKey(sku.productId))
            {
                inventoryItemPrices.Remove(sku.productId);
            }
            inventoryItemPrices.Add(sku.productId, sku.price);
        }

        foreach (GooglePurchase purchase in purchases)
        {
            if (purchase.productId == com_nordaro_epiccricket_pilesOfCoins)
            {
                // The coin product is consumed and credited here only when PvPManager exists and
                // has at least one coin pack configured; otherwise this block skips it.
                if (PvPManager.instance != null && PvPManager.instance.coinpackInfo.coinPacks.Length > 0)
                {
                    GoogleIAB.consumeProduct(com_nordaro_epiccricket_pilesOfCoins);                    
                    // Packs are chosen by position: pilesOfCoins maps to coinPacks[0],
                    // bundleOfCoins to coinPacks[1] and bagOfCoins to coinPacks[2].
                    PvPManager.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[0].productId);
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_bundleOfCoins)
            {
                if (PvPManager.instance != null && PvPManager.instance.coinpackInfo.coinPacks.Length > 0)
                {
                    GoogleIAB.consumeProduct(com_nordaro_epiccricket_bundleOfCoins);
                    PvPManager.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[1].productId);
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_bagOfCoins)
            {
                if (PvPManager.instance != null && PvPManager.instance.coinpackInfo.coinPacks.Length > 0)
                {
                    GoogleIAB.consumeProduct(com_nordaro_epiccricket_bagOfCoins);
                    PvPManager.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[2].productId);
                }
            }
            
            // The flag is written and the message shown only the first time. Set_NoAdsState runs
            // on every replay, so the no-ads state is applied again on each launch where the
            // purchase is still owned.
            if (purchase.productId == com_nordaro_epiccricket_removead)
            {
                // GetString without a default returns an empty string for a missing key, so a key
                // that was never set counts as not purchased.
                if (PlayerPrefs.GetString("removeads") != "true")
                {
                    PlayerPrefs.SetString("removeads", "true");
                    NotificationMessage.nm.ComeAndShow(" You Just Removed Ads from the game");
                }
                NeocortexData.Neocortex.Set_NoAdsState();
            }

            // Each tournament flag key is the tournament name followed by "purchased". The preview
            // panel is hidden and the message shown only when the flag changes from unset to
            // "true".
            if (purchase.productId == com_nordaro_epiccricket_unclockAsianCup)
            {
                Debug.LogError("purchase.productId1" + purchase.productId);
                if (PlayerPrefs.GetString("ASIAN CUPpurchased") != "true")
                {
                    PlayerPrefs.SetString("ASIAN CUPpurchased", "true");
                    TournamentPreviewHandler.instance.gameObject.SetActive(false);
                    NotificationMessage.nm.ComeAndShow(" You Just unlocked the tournament");
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_unclockChampionsCup)
            {
                Debug.LogError("purchase.productId2" + purchase.productId);
                if (PlayerPrefs.GetString("CHAMPIONS CUPpurchased") != "true")
                {
                    PlayerPrefs.SetString("CHAMPIONS CUPpurchased", "true");
                    TournamentPreviewHandler.instance.gameObject.SetActive(false);
                    NotificationMessage.nm.ComeAndShow(" You Just unlocked the tournament");
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_unclockWorldCup)
            {
                Debug.LogError("purchase.productId3" + purchase.productId);
                // The 2015 product sets two keys, and the || runs the block when either one is not
                // "true". For example, WORLD CUPpurchased = "true" with WORLD CUP 2015purchased
                // unset still writes both keys and shows the message.
                if (PlayerPrefs.GetString("WORLD CUPpurchased") != "true" || PlayerPrefs.GetString("WORLD CUP 2015purchased") != "true")
                {
                    PlayerPrefs.SetString("WORLD CUPpurchased", "true");
                    PlayerPrefs.SetString("WORLD CUP 2015purchased", "true");
                    TournamentPreviewHandler.instance.gameObject.SetActive(false);
                    NotificationMessage.nm.ComeAndShow(" You Just unlocked the tournament");
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_unclockWorldCup2019)
            {
                MyDebug._log("purchase.productId4", purchase.productId);
                if (PlayerPrefs.GetString("WORLD CUP 2019purchased") != "true")
                {
                    PlayerPrefs.SetString("WORLD CUP 2019purchased", "true");
                    TournamentPreviewHandler.instance.gameObject.SetActive(false);
                    NotificationMessage.nm.ComeAndShow(" You Just unlocked the tournament");
                }
            }

            if (purchase.productId == com_nordaro_epiccricket_unclockIPL)
            {
                MyDebug._log("purchase.productId4", purchase.productId);
                if (PlayerPrefs.GetString("INDIA T20 LEAGUEpurchased") != "true")
                {
                    PlayerPrefs.SetString("INDIA T20 LEAGUEpurchased", "true");
                    TournamentPreviewHandler.instance.gameObject.SetActive(false);
                    NotificationMessage.nm.ComeAndShow(" You Just unlocked the tournament");
                }
            }
            // Every owned purchase, including those just handled above, continues into
            // purchaseSucceededEvent, which runs its own first-time checks against the same
            // PlayerPrefs keys.
            purchaseSucceededEvent(purchase);
        }
    }
    /// <summary>
    /// Handles purchases the plugin reports as completed and the owned purchases replayed from
    /// queryInventorySucceededEvent. Unlocks are guarded by their PlayerPrefs flag, so repeated
    /// calls leave them unchanged. The three coin products are consumed and credited through
    /// PvPStore without such a guard. After the fixed product checks, every purchase also goes
    /// through the config-driven wallet path at the end.
    /// </summary>
    public void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == com_nordaro_epiccricket_removead)
        {
            if (PlayerPrefs.GetString("removeads") != "true")
            {
                PlayerPrefs.SetString("removeads", "true");
                NotificationMessage.nm.ComeAndShow(" You Just Removed Ads from the game");
            }
            NeocortexData.Neocortex.Set_NoAdsState();
            // The analytics event sends the purchase token under the product_id key, together with
            // the purchase type.
            semusi.appICE.tagEvent("Store_Buy_Remove_Ads", new Dictionary<string, string>() { { "product_id", purchase.purchaseToken }, { "purchase_type", purchase.type } });
            AnalyticsEventSystem.instance.TDStore_Screen("Buy_Coins", "removead");
        }

        if (purchase.productId == (com_nordaro_epiccricket_unclockAsianCup) && PlayerPrefs.GetString("ASIAN CUPpurchased") != "true")
        {
            PlayerPrefs.SetString("ASIAN CUPpurchased", "true");
           // When tournament mode is active, the menu's TournamentModeButton handler runs again
           // before the preview panel is hidden.
           if(TournamentManager.instance.isTournamentModeActive)
            {
                LoadGameMenu.instance.TournamentModeButton();
            }
            TournamentPreviewHandler.instance.gameObject.SetActive(false);
            NotificationMessage.nm.ComeAndShow(" You Just purchased ASIAN CUP from the game");
        }

        if (purchase.productId == (com_nordaro_epiccricket_unclockChampionsCup) && PlayerPrefs.GetString("CHAMPIONS CUPpurchased") != "true")
        {
            PlayerPrefs.SetString("CHAMPIONS CUPpurchased", "true");
            if (TournamentManager.instance.isTournamentModeActive)
            {
                LoadGameMenu.instance.TournamentModeButton();
            }
            TournamentPreviewHandler.instance.gameObject.SetActive(false);
            NotificationMessage.nm.ComeAndShow(" You Just purchased CHAMPIONS CUP from the game");
        }

        if (purchase.productId == (com_nordaro_epiccricket_unclockWorldCup))
        {

            // Uses the same two-key rule as in queryInventorySucceededEvent: the block runs if
            // either world cup key is not yet "true".
            if (PlayerPrefs.GetString("WORLD CUPpurchased") != "true" || PlayerPrefs.GetString("WORLD CUP 2015purchased") != "true")
            {
                PlayerPrefs.SetString("WORLD CUPpurchased", "true");
                PlayerPrefs.SetString("WORLD CUP 2015purchased", "true");
                if (TournamentManager.instance.isTournamentModeActive)
                {
                    LoadGameMenu.instance.TournamentModeButton();
                }
                TournamentPreviewHandler.instance.gameObject.SetActive(false);
                NotificationMessage.nm.ComeAndShow(" You Just purchased WORLD CUP 2015 from the game");
            }
        }
        if (purchase.productId == (com_nordaro_epiccricket_unclockWorldCup2019))
        {

            if (PlayerPrefs.GetString("WORLD CUP 2019purchased") != "true")
            {
                PlayerPrefs.SetString("WORLD CUP 2019purchased", "true");
                if (TournamentManager.instance.isTournamentModeActive)
                {
                    LoadGameMenu.instance.TournamentModeButton();
                }
                TournamentPreviewHandler.instance.gameObject.SetActive(false);
                NotificationMessage.nm.ComeAndShow(" You Just purchased WORLD CUP 2019 from the game");
            }
        }


        if (purchase.productId == (com_nordaro_epiccricket_unclockIPL) && PlayerPrefs.GetString("INDIA T20 LEAGUEpurchased") != "true")
        {
            PlayerPrefs.SetString("INDIA T20 LEAGUEpurchased", "true");
            if (TournamentManager.instance.isTournamentModeActive)
            {
                LoadGameMenu.instance.TournamentModeButton();
            }
            TournamentPreviewHandler.instance.gameObject.SetActive(false);
            NotificationMessage.nm.ComeAndShow(" You Just purchased INDIA T20 LEAGUE from the game");
        }

        // Consumes the coin product so it can be bought again, then credits coinPacks[0] through
        // PvPStore. The analytics call reports the pack name and the value returned by
        // GetCoinsFromWallet.
        if (purchase.productId == (com_nordaro_epiccricket_pilesOfCoins))
        {
            Debug.LogError("purchase.productId4" + purchase.productId);
            GoogleIAB.consumeProduct(com_nordaro_epiccricket_pilesOfCoins);
            PvPStore.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[0].productId);
            Debug.LogError("Rowan _ succesfull");

            Debug.LogError("Coins Pack purchase adscall evets===");
            AnalyticsEventSystem.instance.PvPEpicCareer_Store("Coins", "Null", PvPManager.instance.coinpackInfo.coinPacks[0].name, PvPManager.instance.GetCoinsFromWallet());
        }

        // Same steps as the block above, using coinPacks[1].
        if (purchase.productId == (com_nordaro_epiccricket_bundleOfCoins))
        {
            Debug.LogError("purchase.productId4" + purchase.productId);
            GoogleIAB.consumeProduct(com_nordaro_epiccricket_bundleOfCoins);
            PvPStore.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[1].productId);
            Debug.LogError("Rowan _ succesfull");

            Debug.LogError("Coins Pack purchase adscall evets===");
            AnalyticsEventSystem.instance.PvPEpicCareer_Store("Coins", "Null", PvPManager.instance.coinpackInfo.coinPacks[1].name, PvPManager.instance.GetCoinsFromWallet());
        }

        // Same steps as the block above, using coinPacks[2].
        if (purchase.productId == (com_nordaro_epiccricket_bagOfCoins))
        {
            Debug.LogError("purchase.productId4" + purchase.productId);
            GoogleIAB.consumeProduct(com_nordaro_epiccricket_bagOfCoins);
            PvPStore.instance.BuyCoins(PvPManager.instance.coinpackInfo.coinPacks[2].productId);
            Debug.LogError("Rowan _ succesfull");

            Debug.LogError("Coins Pack purchase adscall evets===");
            AnalyticsEventSystem.instance.PvPEpicCareer_Store("Coins", "Null", PvPManager.instance.coinpackInfo.coinPacks[2].name, PvPManager.instance.GetCoinsFromWallet());
        }

        // The wallet path needs the store config, the wallet and a session. If any of them is
        // missing the method returns here, and this path neither credits nor consumes the product.
        if (IAPStoreManager.instance == null || MPWallet.instance == null || NkSessionMgr.mgr._session == null)
        {
            if (IAPStoreManager.instance == null)
            {
                Debug.Log("IAPStoreManager.instance== null");
            }
            if (MPWallet.instance == null)
            {
                Debug.Log("IMPWallet.instance == null");
            }
            if (NkSessionMgr.mgr._session != null)
            {
                Debug.Log("NkSessionMgr.mgr._session != null");
            }
            Debug.Log("produce processing skipped, un-consumed product available in Inventory" + purchase.productId);
            return;
        }
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        // Matches the product id against iapKeysName, which Start fills, so Start must have run
        // before a purchase reaches this loop. A product id listed twice in the config is credited
        // once per match.
        for (int i = 0; i < IAPStoreManager.instance.storeDataConfig.Length; i++)
        {
            // A for statement's loop variable is a single variable shared by all iterations. The
            // callback therefore captures the copy q; if it captured i, a delayed callback would
            // read i's final value.
            int q = i;
            if (purchase.productId == iapKeysName[q])
            {
                // Consuming the product and showing the message happen inside the callback, so
                // they run only when AddValuesOnWallet invokes it. For example, a config entry at
                // index 1 with coinAmount 500 shows "You Just Bought 500 coins".
                MPWallet.instance.AddValuesOnWallet(purchase.productId, delegate
                    {
                        GoogleIAB.consumeProduct(iapKeysName[q]);
                        NotificationMessage.nm.ComeAndShow(string.Format("You Just Bought {0} coins ", coinsInPack[q]));
                        Debug.Log("Rowan_ Product ID::" + purchase.productId +
                            "  iapKeysName  " + iapKeysName[q] +
                            "   Earned Coins::  " + coinsInPack[q] +
                            "   Pack Name::" + iapPacksName[q]);
                        if (StoreScrollView.instance != null)
                        { StoreScrollView.instance.setWalletText(); }
                    });
            }
        }
        Debug.Log("Rowan_StoreManager:  consumePurchaseSucceededEvent( GooglePurchase purchase ID )   " + purchase.productId);
    }

  
    /// <summary>
    /// The coin pack buttons act only while SwitchKill.IsNcAdsAvailable is false; when it is true,
    /// a tap does nothing, not even the click sound. Without a network an alert is shown instead of
    /// a purchase. The outcome arrives later through the billing events, not from this call.
    /// </summary>
    public void buyCoinPack1()
    {
        if (!SwitchKill.IsNcAdsAvailable)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
            }
            else
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                Debug.Log("buyCoinPack1");
                GoogleIAB.purchaseProduct(com_nordaro_epiccricket_coin4);
            }
        }

    }

    /// <summary>
    /// Same flow as buyCoinPack1, for the product id held in the coin2 field.
    /// </summary>
    public void buyCoinPack2()
    {
        if (!SwitchKill.IsNcAdsAvailable)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
            }
            else
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                Debug.Log("buyCoinPack2");
                GoogleIAB.purchaseProduct(com_nordaro_epiccricket_coin2);
            }
        }

    }

    /// <summary>
    /// Same flow as buyCoinPack1, for the product id held in the coin3 field.
    /// </summary>
    public void buyCoinPack3()
    {
        if (!SwitchKill.IsNcAdsAvailable)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
            }
            else
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                Debug.Log("buyCoinPack3");
                GoogleIAB.purchaseProduct(com_nordaro_epiccricket_coin3);
            }
        }
    }
	
	/// <summary>
	/// Uses the same SwitchKill and network gating as the coin packs. A completed purchase is
	/// applied in purchaseSucceededEvent, which sets the removeads flag.
	/// </summary>
	public void buyNoAds()
	{
		Debug.LogError("NO AD CLICK");
        if (!SwitchKill.IsNcAdsAvailable)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
            }
            else
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                Debug.Log("buyNoAds");
                GoogleIAB.purchaseProduct(com_nordaro_epiccricket_removead);
            }
        }

    }
	
	/// <summary>
	/// Tournament purchases skip the SwitchKill check and only test connectivity before asking the
	/// plugin to buy the product.
	/// </summary>
	public void buyAsiaCup()
	{
		Debug.LogError("buyAsiaCup CLICK");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyNoAds");
            Debug.LogError("com_nordaro_epiccricket_unclockAsianCup");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_unclockAsianCup);
        }
        
	}
	
	public void buyChampionsCup()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyNoAds");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_unclockChampionsCup);
        }
        
	}
	
	public void buyWorldCup()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_unclockWorldCup);
        }
        
	}

    public void buyWorldCup2019()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_unclockWorldCup2019);
        }

    }
    
	
	public void buyIPL()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyNoAds");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_unclockIPL);
        }
	}

    /// <summary>
    /// Same as buyCoinPack1 but without the SwitchKill check; with the default ids it requests the
    /// same product.
    /// </summary>
    public void buyPilesOfCoins()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyCoinPack1");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_pilesOfCoins);
        }
    }

    public void buyBundleOfCoins()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyCoinPack2");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_bundleOfCoins);
        }
    }

    public void buyBagsOfCoins()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                }, "OKAY");
        }
        else
        {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            Debug.Log("buyCoinPack3");
            GoogleIAB.purchaseProduct(com_nordaro_epiccricket_bagOfCoins);
        }
    }
	
	/// <summary>
	/// Only plays the click and logs. Owned products are reapplied instead by the inventory query
	/// sent from Awake and from purchaseFailedEvent.
	/// </summary>
	public void restorePurchases()
	{
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		Debug.Log("restorePurchases");
	}

    public void getFreeCoinsBtn()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        Debug.Log("getFreeCoinsBtn");
        freeCoinsPanel.SetActive(true);
    }

    /// <summary>
    /// Takes the product id directly, so it works for any id, including those in the store config.
    /// Unlike the fixed buttons it plays no sound, and the alert's callback is empty.
    /// </summary>
    public void BuyCoinPack(string iapKeyName)
    {
        if (!SwitchKill.IsNcAdsAvailable)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ModalPanel.Instance().Alert("You don't have internet connection.", () =>
                {
                }, "OKAY");
            }
            else
            {
                Debug.Log("buyCoinPack1");
                GoogleIAB.purchaseProduct(iapKeyName);
                Debug.Log("Rowan_StoreManager::BuyCoinPack(string iapKeyName)  " + iapKeyName);
            }
        }
    }	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}


	void billingNotSupportedEvent( string error )
	{
        Debug.Log( "billingNotSupportedEvent: " + error );
        Debug.Log("Rowan_StoreManager:  billingNotSupportedEvent( string error )   " + error);
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
        Debug.Log("Rowan_StoreManager:  queryInventoryFailedEvent( string error )   " + error);
	}


    /// <summary>
    /// Only logs the purchase data; crediting happens in purchaseSucceededEvent.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
        Debug.Log("Rowan_StoreManager:  purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )    purchaseData " + purchaseData + "  signature   " + signature);
	}


	/// <summary>
	/// On response 7 the same product list as in Awake is queried again, so
	/// queryInventorySucceededEvent can reapply purchases the account still owns. Any other
	/// response is only logged.
	/// </summary>
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
        Debug.Log("Rowan_StoreManager:  purchaseFailedEvent( string error, int response )   error  " + error + "  response   " + response);

        if (response == 7)
        {
            GoogleIAB.queryInventory(new string[] { com_nordaro_epiccricket_removead, com_nordaro_epiccricket_unclockAsianCup,
                            com_nordaro_epiccricket_unclockChampionsCup, com_nordaro_epiccricket_unclockWorldCup, com_nordaro_epiccricket_unclockIPL,
             com_nordaro_epiccricket_pilesOfCoins,com_nordaro_epiccricket_bundleOfCoins,com_nordaro_epiccricket_bagOfCoins});   
        }
	}	

	/// <summary>
	/// Only logs; consumption results change neither the wallet nor any PlayerPrefs flag here.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
        Debug.Log("Rowan_StoreManager:  consumePurchaseSucceededEvent( GooglePurchase purchase ID )   " + purchase.productId);
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
        Debug.Log("Rowan_StoreManager:  consumePurchaseFailedEvent( string error )  " + error);
	}

    /// <summary>
    /// Navigation is delegated to LoadGameMenu.instance, which must exist when these buttons are
    /// pressed.
    /// </summary>
    public void OnClickBackButton()
    {
        LoadGameMenu.instance.getMenuBack();
    }

    public void loadBuyCoinsScreen()
    {
        LoadGameMenu.instance.loadBuyCoinsScreen();
    }

    public void loadBuyInventoryScreen()
    {
        LoadGameMenu.instance.loadBuyInventoryScreen();
    }
}
