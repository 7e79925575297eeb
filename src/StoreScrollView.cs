/*
 * Builds the coin store's horizontal row of purchase items from IAPStoreManager's config and shows
 * the wallet balance when the scene starts. Start first adjusts the layout for the pack count and
 * then creates one storeItem per config entry. For each pack it fills StoreManager.sm's three
 * parallel arrays (key, coins, pack name) at the same index, so index i in each array refers to
 * the same pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScrollView : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake, so the last instance to wake is the one it holds.
    /// </summary>
    public static StoreScrollView instance;
    public int noOfItems = 10;
    public GameObject storeItem;
    public HorizontalLayoutGroup horizontalLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;

    [Header("Coin Images")] public Sprite[] coinImages;

    public Text walletText;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InitializeStoreItem();
        setWalletText();
    }

    public void InitializeStoreItem()
    {
        Debug.LogError(IAPStoreManager.instance.storeDataConfig.Length);
        handleScrollView(IAPStoreManager.instance.storeDataConfig.Length);
        // These arrays are reallocated on every call and always have exactly the config's length.
        StoreManager.sm.iapKeysName = new string[IAPStoreManager.instance.storeDataConfig.Length];
        StoreManager.sm.coinsInPack = new int[IAPStoreManager.instance.storeDataConfig.Length];
        StoreManager.sm.iapPacksName = new string[IAPStoreManager.instance.storeDataConfig.Length];
        for (int index = 0; index < IAPStoreManager.instance.storeDataConfig.Length; index++)
        {
            // coinImages is read with the same index as the config, so it needs at least as many
            // sprites as there are packs.
            IAPStoreItem splStoreItem = Instantiate(storeItem, horizontalLayout.transform).GetComponent<IAPStoreItem>();
            StoreDataConfig iapSpecialOffersConfigData = IAPStoreManager.instance.storeDataConfig[index];
            splStoreItem.setData(iapSpecialOffersConfigData.iapKeyName, iapSpecialOffersConfigData.packName,
                iapSpecialOffersConfigData.coinAmount, coinImages[index]);
            StoreManager.sm.iapKeysName[index] = IAPStoreManager.instance.storeDataConfig[index].iapKeyName;
            StoreManager.sm.coinsInPack[index] = IAPStoreManager.instance.storeDataConfig[index].coinAmount;
            StoreManager.sm.iapPacksName[index] = IAPStoreManager.instance.storeDataConfig[index].packName;
            // The price lookup uses the key stored a few lines above, so that assignment must stay
            // before this call.
            splStoreItem.setBuyAmountText(StoreManager.sm.getPriceProduct(StoreManager.sm.iapKeysName[index]));
        }
    }

    /// <summary>
    /// The wallet's string value goes into the label as is, with no formatting; calling this again
    /// refreshes it.
    /// </summary>
    public void setWalletText()
    {
        Debug.LogError("setWalletText>>" + MPWallet.instance._fetchMPWallet.walletValue);
        walletText.text = MPWallet.instance._fetchMPWallet.walletValue;
    }

    /// <summary>
    /// Sets the row layout by hand for small counts: 1 item gets left padding 300 and no spacing, 2
    /// items get 175 and 100, and 3 items get 80 and 60. A count above 3 returns early, and zero or
    /// less matches no branch; in both cases the layout keeps its existing spacing and padding.
    /// </summary>
    private void handleScrollView(int count)
    {
        if (count > 3)
        {
            return;
        }
        else if (count == 1)
        {
            horizontalLayout.spacing = 0;
            horizontalLayout.padding.left = 300;
        }
        else if (count == 2)
        {
            horizontalLayout.spacing = 100;
            horizontalLayout.padding.left = 175;
        }
        else if (count == 3)
        {
            horizontalLayout.spacing = 60;
            horizontalLayout.padding.left = 80;
        }
    }
}
