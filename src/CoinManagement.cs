using UnityEngine;

/// <summary>
/// The coins the player earns outside the wallet (Facebook log-in, invites and shares, rewarded offers), kept in PlayerPrefs.
/// </summary>
public class CoinManagement : MonoBehaviour
{
    public static CoinManagement instance;
    public int coins;

    void Awake()
    {
        instance = this;
        coins = PlayerPrefs.GetInt("coins", 0);
    }

    public void addCoins(int amount)
    {
        coins = PlayerPrefs.GetInt("coins", 0) + amount;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
        MyDebug._log("CoinManagement :: added ", amount, " coins, now ", coins);
    }
}
