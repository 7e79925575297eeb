/*
 * Pauses a match and shows a panel that offers to auto-simulate either a short block of overs or
 * the rest of the day or innings. show fills in both team names and flags and works out how many
 * overs remain. It also sets how many overs the short option covers and stores both numbers in
 * oversRemainingInDay and _10. Each button asks for confirmation and then either starts a rewarded
 * video or, when none is available, checks connectivity a frame later and grants the autoplay
 * directly if the device is online. The grant callbacks write the simulation request into
 * Match.mmd and hide the panel, which restores the normal time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
public class AutoPlayScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the active screen; a second instance would overwrite
    /// it.
    /// </summary>
    public static AutoPlayScreen instance;
    public GameObject parentPanel;
    public Image countryFlag1;
    public Image countryFlag2;
    public Text countryText1;
    public Text countryText2;
    public GameObject autoPlay10ButtonGO;
    public GameObject autoPlayDayButtonGO;

    /// <summary>
    /// Overs left for the long option. It is set on every show and read later by autoPlayDayButton
    /// and callback_rewardedAutoplayInning, so show must run before either of them.
    /// </summary>
    public int oversRemainingInDay;

    public void Awake()
    {
        instance = this;
    }

    public void show()
    {
        MyDebug._log("AutoPlayScreen : show()");
        // A zero time scale halts gameplay while the panel is open; hide restores it.
        Time.timeScale = 0;
        parentPanel.SetActive(true);

        countryFlag1.sprite = Match.mmd.yourTeam.flag;
        countryFlag2.sprite = Match.mmd.opponentTeam.flag;
        countryText1.text = Match.mmd.yourTeam.teamName;
        countryText2.text = Match.mmd.opponentTeam.teamName;

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            // Test mode always offers exactly 10 overs, which resets any value left over from an
            // earlier non-Test show.
            _10 = 10;
            oversRemainingInDay = DaySystem.oversRemainingInDay();
        }
        else
        {
            // Limited-overs matches count remaining overs from the current over number, e.g. a
            // 20-over innings in over 12 leaves 8.
            oversRemainingInDay = Match.mmd.noOfOvers - Match.mmd.currentInnings.overManager.currentOver.overNo;
        }

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            // The short option appears only when strictly more than 10 overs remain today; with
            // exactly 10 it is hidden. In Test mode the day button's active state is left as it
            // was.
            if (_10 < oversRemainingInDay)
            {
                autoPlay10ButtonGO.SetActive(true);
            }
            else
            {
                autoPlay10ButtonGO.SetActive(false);
            }
        }
        else
        {
            // The short block is a fifth of the innings by integer division, at least 2 and at
            // most what remains. For example, 50 overs gives 10, 20 gives 4, and 5 gives 1, which
            // is raised to 2. With only 1 over left it drops to 1, which the label reads as
            // "over".
            _10 = Match.mmd.noOfOvers / 5;
            _10 = _10 <= 2 ? 2 : _10;
            _10 = _10 > oversRemainingInDay ? oversRemainingInDay : _10;
            autoPlay10ButtonGO.GetComponentInChildren<Text>().text = "Autoplay " + _10 + (_10 == 1 ? " over" : " overs");
            autoPlay10ButtonGO.SetActive(true);

            if (Match.mmd.gameMode.mode != default(Mode))
            {
                autoPlayDayButtonGO.GetComponentInChildren<Text>().text = "Autoplay Innings";
                autoPlayDayButtonGO.SetActive(true);
            }
            else
            {
                autoPlayDayButtonGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Overs covered by the short option; this initializer holds only until show overwrites it.
    /// </summary>
    public int _10 = 10;

    public void hide()
    {
        MyDebug._log("AutoPlayScreen : hide()");
        // Undoes the pause from show; the grant alerts and the back button both pass through here.
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        parentPanel.SetActive(false);
    }


    public void autoPlay10Button()
    {
        MyDebug._log("AutoPlayScreen : autoPlay10Button()");
        ModalPanel.Instance().Choice("Watch video to autoplay " + _10 + " overs?", () =>
        {
            // Test and limited-overs games are logged under different ad spots.
            string adLocation = Match.mmd.gameMode.mode == Mode.TEST ? "autoPlay10" : "autoPlayODIOvers";
            Adscalls.instance.logSpotIndex(adLocation, Adscalls.VIDEO);

            // When a video is available, nothing here sets up the autoplay; from this method only
            // the no-video path below reaches callback_rewardedAutoplay10.
            if (Adscalls.instance.isVideoAdAvailable())
            {
                AnalyticsEventSystem.instance.vidoePlace = adLocation;
                AnalyticsEventSystem.instance.adLocation = adLocation;
                AnalyticsEventSystem.instance.adType = "rewardedVideo";
                AdSystem.instance.showRewardedVideo();

                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", adLocation, "yes");
            }
            else
            {
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", adLocation, "no");
                StartCoroutine(alertForNoInternet("autoPlay10Button"));
            }
            // Runs in both branches. The coroutine's first step waits a frame, so its alert or
            // grant comes after this close.
            ModalPanel.Instance().ClosePanel();
            MyDebug._log("AutoPlayScreen:autoPlay10Button() MODAL : yes");
            AnalyticsEventSystem.instance.PauseEvent("AutoPlay", Match.mmd.matchUniqueKey);

        }, () =>
        {
            MyDebug._log("AutoPlayScreen : autoPlay10Button() MODAL : no");
        }, "YES", "NO");
    }

    public IEnumerator alertForNoInternet(string calledFromFunction)
    {
        // Waiting one frame lets the caller finish closing its modal before any new alert opens.
        yield return 0;
        // When offline, the player goes back to the pause menu; when online, the chosen autoplay
        // is granted without a video. An unrecognised caller string does nothing.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry",
                   () =>
                   {
                       backButton();

                   }, "OK");
        }
        else
        {
            if (calledFromFunction == "autoPlay10Button")
            {
                callback_rewardedAutoplay10();
            }
            else if (calledFromFunction == "autoPlayDayButton")
            {
                callback_rewardedAutoplayInning();
            }
        }
    }

    public void callback_rewardedAutoplay10()
    {
        Debug.Log("AutoPlay callback_rewardedAutoplay10");
        // Balls are derived as six per over, so 10 overs request 60 countable balls.
        Match.mmd.oversToSimulate = _10;
        Match.mmd.countableBallsToSimulate = _10 * 6;
        // testSimulate is set in every mode, not only Test.
        Match.mmd.currentInnings.testSimulate = true;
        ModalPanel.Instance().Alert("Autoplay will begin from next ball.",
               () =>
               {
                   SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                   hide();

               }, "OKAY");
    }

    public void autoPlayDayButton()
    {
        MyDebug._log("AutoPlayScreen:autoPlayDayButton()");
        string str = " ";
        // The confirmation counts one more than oversRemainingInDay, so 0 remaining reads
        // "autoplay 1 over" and 4 reads "5 overs?".
        if (oversRemainingInDay + 1 == 1)
        {
            str = "Watch video to autoplay " + (oversRemainingInDay + 1) + " over";
        }
        else
        {
            str = "Watch video to autoplay " + (oversRemainingInDay + 1) + " overs?";
        }
        ModalPanel.Instance().Choice(str, () =>
        {
            MyDebug._log("AutoPlayScreen:autoPlayDayButton() MODAL : yes");
            Adscalls.instance.logSpotIndex("autoPlayInning", Adscalls.VIDEO);

            if (Adscalls.instance.isVideoAdAvailable())
            {
                AnalyticsEventSystem.instance.vidoePlace = "autoPlayInning";
                AnalyticsEventSystem.instance.adLocation = "autoPlayInning";
                AnalyticsEventSystem.instance.adType = "rewardedVideo";
                AdSystem.instance.showRewardedVideo();
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "autoPlayInning", "yes");
            }
            else
            {
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "autoPlayInning", "no");
                StartCoroutine(alertForNoInternet("autoPlayDayButton"));
            }
            ModalPanel.Instance().ClosePanel();
            AnalyticsEventSystem.instance.PauseEvent("AutoPlay", Match.mmd.matchUniqueKey);

        }, () =>
        {
            MyDebug._log("AutoPlayScreen:autoPlayDayButton() MODAL : no");
        }, "YES", "NO");
    }

    public void callback_rewardedAutoplayInning()
    {
        Debug.Log("AutoPlay callback_rewardedAutoplay10");
        // Marks the simulation as running until the end of the day and requests
        // oversRemainingInDay overs at six balls each.
        Match.mmd.tillDayEnd = true;
        Match.mmd.oversToSimulate = oversRemainingInDay;
        Match.mmd.countableBallsToSimulate = oversRemainingInDay * 6;
        Match.mmd.currentInnings.testSimulate = true;
        // Clears InningSummary's flag for showing a video ad at the end of the innings.
        InningSummary.instance.showVideoAdOnInningEnd = false;
        ModalPanel.Instance().Alert("Autoplay will begin from next ball.",
               () =>
               {
                   SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                   hide();

               }, "OKAY");
    }

    /// <summary>
    /// Reached when no connection is found. It closes this panel and reopens the pause menu,
    /// setting a flag first so that the menu skips its ad on return.
    /// </summary>
    public void backButton()
    {
        MyDebug._log("AutoPlayScreen:backButton()");
        hide();
        PauseMenu.pm.dontShowAdBackFromSomeScreen = true;
        PauseMenu.pm.pauseBtn();
    }
}
