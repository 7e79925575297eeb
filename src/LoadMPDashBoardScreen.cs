using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screens of the multiplayer dashboard that can be open over it.
/// </summary>
public enum screenNames
{
    NONE,
    JOINROOM,
    LEADERBOARD,
    STATS,
    STORE
}

/// <summary>
/// The multiplayer dashboard: the wallet, the player's tournaments, and the buttons to the rooms, stats and store. Opened from
/// the main menu it connects the game-server session first (restoring it or logging in by device id) and loads the data once
/// connected.
/// </summary>
public class LoadMPDashBoardScreen : MonoBehaviour
{
    public static LoadMPDashBoardScreen instance;

    public screenNames currentScreen = screenNames.NONE;

    public Text walletText;

    [Header("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParent;
    public GameObject editTeamGO;
    public GameObject joinRoomGO;
    [HideInInspector] public Transform myParentTransform;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        setWalletText();
    }

    /// <summary>
    /// fromMainMenu opens the dashboard afresh: the session is connected if it isn't, and the data loads once it is. Coming back
    /// from one of its screens only reloads the data.
    /// </summary>
    public void show(bool fromMainMenu)
    {
        gameObject.SetActive(true);
        currentScreen = screenNames.NONE;
        if (fromMainMenu)
        {
            if (NkSessionMgr.mgr._session == null)
            {
                NkSessionMgr.mgr.RestorSessionAndConnectElseLoginOrRegister();
            }
            StartCoroutine(refreshWhenConnected());
            // The guide starts at the team; the team selector goes on to the rooms once it is saved.
            MpMainMenuFTUE.instance.showEditTeamBtn();
        }
        else
        {
            refresh();
        }
    }

    IEnumerator refreshWhenConnected()
    {
        yield return new WaitUntil(() => NkSessionMgr.mgr._session != null);
        refresh();
    }

    private void refresh()
    {
        if (NkSessionMgr.mgr._session == null)
        {
            return;
        }
        MPWallet.instance.fetchMPWallet();
        MPUserTournamentStatus.instance.refreshItem();
        IAPStoreManager.instance.fetchMPStoreConfig();
    }

    public void hide()
    {
        currentScreen = screenNames.NONE;
        gameObject.SetActive(false);
    }

    public void setWalletText()
    {
        if (MPWallet.instance != null && MPWallet.instance._fetchMPWallet != null)
        {
            walletText.text = MPWallet.instance._fetchMPWallet.walletValue;
        }
    }

    public void joinRoomBtn()
    {
        currentScreen = screenNames.JOINROOM;
        MPJoinRoomScreen.instance.show();
        MpMainMenuFTUE.instance.joinRoomBtnClicked();
    }

    public void editTeamBtn()
    {
        MpMainMenuFTUE.instance.editTeamBtnClicked();
        InstantiateMpTeamSelector.instance.InstantiatePrefab().show();
    }

    public void statsBtn()
    {
        currentScreen = screenNames.STATS;
        MPStatsScreen.instance.show();
    }

    public void storeBtn()
    {
        currentScreen = screenNames.STORE;
        InstantiateMpStore.instance.InstantiatePrefab();
    }
}
