/*
 * Keeps the player's wallet balance in step with the server and shows it in the store UI. Awake
 * sets a static instance for other scripts to reach, and Start loads the balance. Every server
 * reply, from a fetch, a purchase, a charge or an adjustment, goes through setMPWallet. That
 * method parses the reply, caches its text in PlayerPrefs and refreshes the store's wallet text.
 */
using UnityEngine;
using Nakama;

public class MPWallet : MonoBehaviour {
    public static MPWallet instance;

    public FetchMPWallet _fetchMPWallet;

    void Awake() {
        instance = this;

    }
    void Start() {
        fetchMPWallet();
    }

    /// <summary>
    /// Returns quietly if the session manager, its session or its client is missing, so nothing is
    /// shown before login. The cached value is shown first so the UI has a number while the server
    /// request is still in flight.
    /// </summary>
    public void fetchMPWallet() {
        if(NkSessionMgr.mgr == null || NkSessionMgr.mgr._session == null||NkSessionMgr.mgr._client == null) {
            return;
        }
        showCachedWallet();
        DataStorage.fetchWallet( NkSessionMgr.mgr._client,NkSessionMgr.mgr.userId, setMPWallet, handleError);
    }
    /// <summary>
    /// The success callback runs only after the server's reply has been stored; on an error only
    /// handleError runs, which just logs.
    /// </summary>
    public void AddValuesOnWallet(string productID, System.Action success) {
        GameRPCs.instance.RPC_AddPurchase(NkSessionMgr.mgr._client, productID, (s) => {
            this.setMPWallet(s);
            success();
        }, handleError);
    }


    public void WalletTransaction(long chargeAmount) {
        GameRPCs.instance.RPC_ChargeAmount(NkSessionMgr.mgr._client, chargeAmount,setMPWallet, handleError);
    }

    public void AdjustWalletValue(int amount) {
        GameRPCs.instance.RPC_Adjust_Wallet(NkSessionMgr.mgr._client, amount, setMPWallet, handleError);
    }




    /// <summary>
    /// A null reply is ignored and keeps the previous wallet. Each reply builds a new FetchMPWallet
    /// instead of updating the old one, and onUpdate is not raised here. The text must be a whole
    /// number for long.Parse to accept it.
    /// </summary>
    void setMPWallet(string value) {
        if(value != null) {
            Debug.LogError("MPWallet: sucess()>>" + value);
            long tValue = long.Parse(value);
            _fetchMPWallet = new FetchMPWallet(value, tValue);
            PlayerPrefs.SetString("User.Wallet", value);
           updateUIAfterFetch();
        }
    }
    void updateUIAfterFetch() {
        if(StoreScrollView.instance != null) {
            StoreScrollView.instance.setWalletText();
        }
        else
            Debug.Log("StoreScrollView.instance is null, NULL NULL");
    }

    /// <summary>
    /// Restores the last balance that setMPWallet saved under the same key; until one has been
    /// saved, nothing is shown.
    /// </summary>
    void showCachedWallet() {
        if(PlayerPrefs.HasKey("User.Wallet")) {
            string value = PlayerPrefs.GetString("User.Wallet");
            long tValue = long.Parse(value);
            _fetchMPWallet = new FetchMPWallet(value, tValue);
            updateUIAfterFetch();
        }
    }


    void handleError(Nakama.INError error) {
       
        Debug.LogError("MPWallet: getError()>>" + error.Message);
    }


}
[System.Serializable]
public class FetchMPWallet {
    /// <summary>
    /// Raised only by Dirty; with no subscribers Dirty does nothing.
    /// </summary>
    public event System.Action<FetchMPWallet> onUpdate;
    public long walletAmount;
    public string walletValue;
    public FetchMPWallet(string walletValue,long walletAmount) {
        this.walletValue = walletValue;
        this.walletAmount = walletAmount;
    }
    public void setValue(string walletValue, long walletAmount) {
        this.walletValue = walletValue;
        this.walletAmount = walletAmount;
    }
    public void setValue(FetchMPWallet w) {
        walletValue = w.walletValue;
        walletAmount = w.walletAmount;
    }
    public void Dirty() {
        if(onUpdate != null) {
            onUpdate(this);
        }
    }
}
