/*
 * Handles the back-key exit flow: it logs the press, shows an exit ad when allowed, and always
 * opens a confirmation panel. Yes fires its UnityEvent and then exits through LoadGameMenu; No
 * hides the panel and fires its own event.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnExitClick : MonoBehaviour {
    public bool isExitAdCalled;
    public GameObject ExitPanel;
    public static OnExitClick instance;
    public UnityEvent OnYesClicked;
    public UnityEvent OnNoClicked;

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        isExitAdCalled = false;
        ExitPanel.SetActive(false);
    }

    public void OnExitClicked()
    {
        AnalyticsEventSystem.instance.TDHomescreen("Back_Key");
        {
            // The exit ad needs all three conditions: the config flag on, a network connection,
            // and an ad ready. The panel opens either way.
            if (MlAppConfig.config.exitAdsEnabled && Application.internetReachability != NetworkReachability.NotReachable && BeltarixUnityWrapper.NAZARASDK.ExitAds.isExitAdReady())
            {
                Debug.LogFormat(" MlAppConfig.config.exitAdsEnabled : {0} , NAZARASDK.ExitAds.isExitAdReady() : {1}", MlAppConfig.config.exitAdsEnabled, BeltarixUnityWrapper.NAZARASDK.ExitAds.isExitAdReady());
                BeltarixUnityWrapper.NAZARASDK.ExitAds.showExitAd();
            }
        }

        ExitPanel.SetActive(true);
    }

    public void onYesClicked()
    {
        AnalyticsEventSystem.instance.TDHomescreen("Game_Exit");
        if (OnYesClicked != null)
            OnYesClicked.Invoke();

        // Listeners on OnYesClicked run before the game exit call.
        LoadGameMenu.instance.gameExit();
    }

    public void onNoClicked()
    {
        ExitPanel.SetActive(false);
        if (OnNoClicked != null)
            OnNoClicked.Invoke();
    }

    public void onRewardClick()
    {
    }
}
