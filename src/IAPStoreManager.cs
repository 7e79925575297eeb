/*
 * Loads the multiplayer coin store catalogue from the server and hands its product IDs to the
 * purchase layer. fetchMPStoreConfig calls the store-config RPC with the session client. On a
 * non-null reply, callbackMPRoomConfig reveals the store button, builds one StoreDataConfig per
 * product, replaces storeDataConfig on the shared instance and asks StoreManager.sm to query those
 * IDs. Errors are only logged.
 */
using UnityEngine;
using Nakama;

public class IAPStoreManager : MonoBehaviour
{
    public StoreDataConfig[] storeDataConfig;

    public static IAPStoreManager instance;

    [Header("CONFIG VARIABLES")]
    public int serialNumber;
    public string packName;
    public int amountOfCoin;
    public string iapKeyName;

    private void Awake()
    {
        instance = this;
    }

    public void fetchMPStoreConfig()
    {
        GameRPCs.instance.RPC_StoreConfig(NkSessionMgr.mgr._client, callbackMPRoomConfig, handleError);
    }

    private void callbackMPRoomConfig(StoreConfig storeConfig)
    {
        if (storeConfig != null)
        {
            LoadGameMenu.instance.mpStoreButton.SetActive(true);
            StoreDataConfig[] arrStoreConfig = new StoreDataConfig[storeConfig.product.Count];
            string[] arrProductIDs = new string[storeConfig.product.Count];
            for (int i = 0; i < storeConfig.product.Count; i++)
            {
                // Serial numbers are list positions, so the first product gets 0, and each
                // product's reward becomes its coin amount.
                arrStoreConfig[i] = new StoreDataConfig(i, storeConfig.product[i].name, storeConfig.product[i].reward, storeConfig.product[i].product_id);
                arrProductIDs[i] = storeConfig.product[i].product_id;
                Debug.Log(arrStoreConfig[i].iapKeyName);
            }
            instance.storeDataConfig = arrStoreConfig;
            StoreManager.sm.queryInventory(arrProductIDs);
        }
    }

    private void showCachedStoreConfig()
    {
        if (PlayerPrefs.HasKey("User.StoreConfig"))
        {
            StoreConfig storeConfig = JsonUtility.FromJson<StoreConfig>(PlayerPrefs.GetString("User.StoreConfig"));
        }
    }

    void handleError(INError error)
    {
        Debug.Log("IAPStoreManager:handleError()>>    " + error.Message);
    }
}
