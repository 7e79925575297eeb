using System;
using UnityEngine;

/// <summary>
/// Decides the ads at the game's ad spots and hands out the rewards of rewarded ads.
/// At a spot, the spot's pattern (AdConfig.spots) and the game's pattern (AdConfig.gameAdPattern) are read at their active
/// positions: "I" is an interstitial, "V" a video, "IV"/"VI" either (tried in the written order), "0" leaves the choice to the
/// other pattern and "D" shows nothing. Each call uses up one position of the spot's pattern; the game's pattern moves on only
/// when the two agree and is given back (reduceIndex) when no ad could be shown. No ad is shown once "remove ads" is bought,
/// nor sooner than minTimeBetweenAds seconds after the last one.
/// </summary>
public class AdSystem : MonoBehaviour
{
    public static AdSystem instance;

    public AdConfig adConfig;

    float lastAdShownTime;
    bool anyAdShown;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        adConfig = AdConfig.getDefaultAdConfig();
        adConfig.Initialise();
    }

    public bool atAdSpot(string adSpotName)
    {
        return atAdSpot(adSpotName, false, null);
    }

    /// <summary>
    /// pauseGame: the spot comes up during play, so time stands still while its ad shows. onAdClosed runs only after an ad
    /// was shown and closed.
    /// </summary>
    public bool atAdSpot(string adSpotName, bool pauseGame, Action onAdClosed = null)
    {
        return showAdAtSpot(adSpotName, pauseGame, onAdClosed);
    }

    /// <summary>
    /// The spot named by the base name and a mode suffix (AdSpotName), e.g. "Pause" and "_Tour".
    /// </summary>
    public bool atAdSpot(string adSpotName, string modeSuffix, Action onAdClosed)
    {
        return showAdAtSpot(adSpotName + modeSuffix, false, onAdClosed);
    }

    /// <summary>
    /// The current match's mode suffix (AdSpotName) for the spots that a mode names, e.g. "_Quick"; "" where no mode applies
    /// (multiplayer and live-event matches). Modes are told by name, since a resumed match holds its saved copy of its mode.
    /// </summary>
    public static string modeSuffix()
    {
        Match m = Match.mmd;
        if (m == null || m.gameMode == null || m.isMultiplayerMatch || (LiveSeriesData.instance != null && LiveSeriesData.instance.isUserPlayingLiveEventMode))
            return "";
        if (m.gameMode.name == GameMode.ecl.name) return AdSpotName._ECL;
        if (PvPManager.instance != null && PvPManager.instance.isUserPlayingPvPMode) return AdSpotName._Career;
        if (m.gameMode.name == GameMode.quick.name) return AdSpotName._Quick;
        if (m.gameMode.name == TournamentMatchSelectionScrollView.tournamentMode.name) return AdSpotName._Tour;
        if (WTCManager.instance != null && WTCManager.instance.isUserPlayingWTCMode) return AdSpotName._WTC;
        if (m.gameMode.mode == Mode.TEST) return AdSpotName._Test;
        if (CustomTourManager.ctm != null && CustomTourManager.ctm.isUserPlayingCustomTour) return AdSpotName._Tour;
        return "";
    }

    bool showAdAtSpot(string spotName, bool pauseGame, Action onAdClosed)
    {
        AdSpot spot = adConfig.getAdSpot(spotName);
        if (spot == null)
        {
            return false;
        }
        if (PlayerPrefs.GetString("removeads") == "true")
        {
            MyDebug._aLog("AD_SYSTEM :: ads removed, nothing at ", spotName);
            return false;
        }

        AdSpot game = adConfig.gameAdPattern;
        string spotEntry = spot.getPatternAtActiveIndex();
        string gameEntry = game.getPatternAtActiveIndex();
        if (!spot.supports(gameEntry))
        {
            MyDebug._aLog("AD_SYSTEM :: no ad at ", spotName, spotEntry, gameEntry);
            return false;
        }
        game.supports(spotEntry);

        bool shown = false;
        if (!anyAdShown || Time.unscaledTime - lastAdShownTime >= adConfig.minTimeBetweenAds)
        {
            string wanted = spotEntry == "0" ? gameEntry : spotEntry;
            if (wanted == "0")
            {
                wanted = "IV";
            }
            foreach (char kind in wanted)
            {
                if (gameEntry != "0" && gameEntry.IndexOf(kind) < 0)
                {
                    continue;
                }
                if (kind == 'I' && Adscalls.instance.isInterstitialAdAvailable())
                {
                    showAd(spotName, Adscalls.INTERSTITIAL, pauseGame, onAdClosed);
                    shown = true;
                    break;
                }
                if (kind == 'V' && Adscalls.instance.isVideoAdAvailable())
                {
                    showAd(spotName, Adscalls.VIDEO, pauseGame, onAdClosed);
                    shown = true;
                    break;
                }
            }
        }
        if (!shown)
        {
            game.reduceIndex();
            MyDebug._aLog("AD_SYSTEM :: no ad ready or too soon at ", spotName);
        }
        return shown;
    }

    void showAd(string spotName, string kind, bool pauseGame, Action onAdClosed)
    {
        MyDebug._aLog("AD_SYSTEM :: showing ", kind, " at ", spotName);
        lastAdShownTime = Time.unscaledTime;
        anyAdShown = true;
        float timeScale = Time.timeScale;
        if (pauseGame)
        {
            Time.timeScale = 0;
        }
        Action closed = () =>
        {
            if (pauseGame)
            {
                Time.timeScale = timeScale;
            }
            if (onAdClosed != null)
            {
                onAdClosed();
            }
        };
        if (kind == Adscalls.INTERSTITIAL)
        {
            Adscalls.instance.ShowInterstitialAds(closed);
        }
        else
        {
            Adscalls.instance.ShowVideoAds(closed);
        }
    }

    public void showRewardedVideo()
    {
        updatelastShownRvDelta();
        Adscalls.instance.ShowRewardedVideoAds();
    }

    public void showRewardedInterstitial()
    {
        Adscalls.instance.ShowRewardedInterstitialAds();
    }

    /// <summary>
    /// Marks the moment a rewarded video starts; with enableRVTimeLapseTracking it counts as the last ad for the spacing of
    /// spot ads.
    /// </summary>
    public void updatelastShownRvDelta()
    {
        if (adConfig.enableRVTimeLapseTracking)
        {
            lastAdShownTime = Time.unscaledTime;
            anyAdShown = true;
        }
    }

    /// <summary>
    /// The reward of a rewarded ad, for the place that offered it (AnalyticsEventSystem.vidoePlace): one special shot or ball
    /// for the panels' offers, or the screen's own reward callback.
    /// </summary>
    public void rewardUser()
    {
        string place = AnalyticsEventSystem.instance.vidoePlace;
        MyDebug._aLog("AD_SYSTEM :: reward for ", place);
        InventoryData inv = InventoryData.instance;
        switch (place)
        {
            case "helicopterShot": inv.helicopters++; break;
            case "reverseShot": inv.reverses++; break;
            case "scoopShot": inv.scoops++; break;
            case "uppercutShot": inv.upper_Cuts++; break;
            case "googlyBall": inv.googlys++; break;
            case "flipperBall": inv.flippers++; break;
            case "carromBall": inv.carrom_Bowls++; break;
            case "doosraBall": inv.doosras++; break;
            case "yorkerBall": inv.yorkers++; break;
            case "reverse_SwingsBall": inv.reverse_Swings++; break;
            case "RV_SaveWicket": ReverseDismissalScreen.instance.callback_rewardedSaveWicket(); return;
            case "RV_EarnWicket": EarnWicketScreen.instance.callback_rewardedEarnWicket(); return;
            case "RV_ForcedFreeHit": ForcedFreeHit.FFH.callback_FreeHit(); return;
            case "RV_DRSReview":
                if (DRSBatsmanCutscene.instance != null) DRSBatsmanCutscene.instance.callback_rewardedDRS();
                else DRSBowlingCutscene.instance.callback_rewardedDRS();
                return;
            case "autoPlay10":
            case "autoPlayODIOvers": AutoPlayScreen.instance.callback_rewardedAutoplay10(); return;
            case "autoPlayInning": AutoPlayScreen.instance.callback_rewardedAutoplayInning(); return;
            case "battingToss": Toss_Controller.instance.selectBattingBtn(); return;
            case "bowlingToss": Toss_Controller.instance.selectBowlingBtn(); return;
            default: return;
        }
        inv.setInventory();
        if (InGameIAPElements.instance != null)
        {
            InGameIAPElements.instance.refreshIAPInventoryText();
        }
    }
}
