/*
 * Shows a one-time share popup for contest milestones and posts the chosen message to Facebook.
 * Awake fills a static message table keyed by SharePoint. Show records the point and, unless a
 * per-user PlayerPrefs flag says it was already shown, calls ShowPanel after 0.5 seconds.
 * ShowPanel opens the panel only when Facebook sharing is enabled in config and no modal panel is
 * open, then records the flag. Share logs analytics, posts the message with an image URL and hides
 * the panel.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public class ECLShare : MonoBehaviour
{
    public static ECLShare instance;
    [SerializeField] private ECLSharePanel sharePanel;

    /// <summary>
    /// Last point passed to Show; ShowPanel and SetFlag read it, so a second Show within the 0.5 s
    /// delay changes which point the pending panel displays.
    /// </summary>
    SharePoint sharePoint;

    /// <summary>
    /// Static, so it outlives this component; Awake overwrites existing keys instead of calling
    /// Add, which would throw on a duplicate key when another instance awakes.
    /// </summary>
    public static Dictionary<SharePoint, string> TextForShare = new Dictionary<SharePoint, string>();
    public bool IsPopupActive { get { return sharePanel.gameObject.activeSelf; } }

    void Awake()
    {
        instance = this;

        if (TextForShare.ContainsKey(SharePoint.FIRST_SCORE))
            TextForShare[SharePoint.FIRST_SCORE] =
                "Way to go Champ!\n" +
                "You have climbed this contest's leaderboard.\r\n" +
                "Make your friends envious now.";
        else
            TextForShare.Add(SharePoint.FIRST_SCORE,
                "Way to go Champ!\n" +
                "You have climbed this contest's leaderboard.\r\n" +
                "Make your friends envious now.");

        if (TextForShare.ContainsKey(SharePoint.TOP_3))
            TextForShare[SharePoint.TOP_3] =
                "Things just got real!\n" +
                "Hey Champ you have acquired the top 3 spot.\r\n" +
                "Share this great news now.";
        else
            TextForShare.Add(SharePoint.TOP_3,
                "Things just got real!\n" +
                "Hey Champ you have acquired the top 3 spot.\r\n" +
                "Share this great news now.");

        if (TextForShare.ContainsKey(SharePoint.HIGHSCORE))
            TextForShare[SharePoint.HIGHSCORE] =
                "Thats a new personal best!\n" +
                "You have scored a new high-score in this contest.\r\n" +
                "Celebrate this by sharing this achievement.";
        else
            TextForShare.Add(SharePoint.HIGHSCORE,
                "Thats a new personal best!\n" +
                "You have scored a new high-score in this contest.\r\n" +
                "Celebrate this by sharing this achievement.");

        if (TextForShare.ContainsKey(SharePoint.CASH_WIN))
            TextForShare[SharePoint.CASH_WIN] =
                "It's raining cash!\n" +
                "It feels great to earn a cash reward.\r\n" +
                "Share this epic news with your friends now.";
        else
            TextForShare.Add(SharePoint.CASH_WIN,
                "It's raining cash!\n" +
                "It feels great to earn a cash reward.\r\n" +
                "Share this epic news with your friends now.");

        if (TextForShare.ContainsKey(SharePoint.HOF_3))
            TextForShare[SharePoint.HOF_3] =
                "There's no stopping you now!\n" +
                "Only Legends get to be in the HALL OF FAME top 3\r\n" +
                "Share this moment of glory now.";
        else
            TextForShare.Add(SharePoint.HOF_3,
                "There's no stopping you now!\n" +
                "Only Legends get to be in the HALL OF FAME top 3\r\n" +
                "Share this moment of glory now.");
        Debug.Log("Awaken---- " + TextForShare.Count);
    }

    public void Show(SharePoint sharePoint)
    {
        this.sharePoint = sharePoint;
        // Invoke finds ShowPanel by its string name, so renaming that method stops the panel from
        // ever appearing.
        if (!IsFlagged())
            Invoke("ShowPanel", 0.5f);
    }

    void ShowPanel()
    {
        if (MlAppConfig.config.fbShareEnabled)
        {
            // When a modal panel is open the popup is skipped and no flag is set, so a later Show
            // for the same point can still display it.
            if (!ModalPanel.Instance().modalPanelObject.activeSelf)
            {
                sharePanel.Set(sharePoint);
                sharePanel.gameObject.Show();
                sharePanel.Reveal();
                SetFlag();
                MyDebug.LogColor("Shown------ ", sharePoint, "gray");
            }
            else
            {
                MyDebug.LogColor("Modal Panel Active", "gray");
            }
        }
        else
        {
            MyDebug.LogColor("Disabled from config", "gray");
        }
    }

    /// <summary>
    /// Only FIRST_SCORE and HOF_3 are remembered; the other points store nothing and may show again
    /// on every Show.
    /// </summary>
    void SetFlag()
    {
        switch (sharePoint)
        {
            case SharePoint.FIRST_SCORE:
                // Keys are prefixed with the user ID, so flags are kept per user; FIRST_SCORE
                // stores the contest ID it was shown for.
                PlayerPrefs.SetInt(CashLeagueContestHandler.instance.userProfile.Result.payload.userID +
                    "CONTEST_FIRST_SCORE", CashLeagueContestHandler.instance.currentSelectedContest.contestID);
                break;
            case SharePoint.HOF_3:
                PlayerPrefs.SetInt(CashLeagueContestHandler.instance.userProfile.Result.payload.userID +
                    "HOF_Rank", (CashLeagueApiHandler.instance.cashLeagueHallOfFame.Result.payload.userStats?.rank).Value);
                break;
        }
    }

    /// <summary>
    /// Returns true when the stored value matches the current contest ID or HOF rank; a missing key
    /// reads as -1, so the popup shows.
    /// </summary>
    bool IsFlagged()
    {
        switch (sharePoint)
        {
            case SharePoint.FIRST_SCORE:
                if (CashLeagueContestHandler.instance.currentSelectedContest.contestID ==
                    PlayerPrefs.GetInt(CashLeagueContestHandler.instance.userProfile.Result.payload.userID +
                    "CONTEST_FIRST_SCORE", -1))
                    return true;
                break;
            case SharePoint.HOF_3:
                // .Value throws InvalidOperationException when userStats is null; the rank
                // compared here is the same one SetFlag stores.
                if ((CashLeagueApiHandler.instance.cashLeagueHallOfFame.Result.payload.userStats?.rank).Value ==
                    PlayerPrefs.GetInt(CashLeagueContestHandler.instance.userProfile.Result.payload.userID +
                    "HOF_Rank", -1))
                    return true;
                break;
            // TOP_3, HIGHSCORE and CASH_WIN are never treated as already shown.
            default:
                return false;
        }
        return false;
    }

    /// <summary>
    /// With backKey the panel's own OnClickLater handles closing and this method hides nothing
    /// itself.
    /// </summary>
    public void Hide(bool backKey = false)
    {
        if (backKey)
        {
            sharePanel.OnClickLater();
            return;
        }

            sharePanel.gameObject.Hide();
    }

    public void Share(SharePoint sharePoint)
    {
        // The analytics event is sent before the config check, so it is logged even when sharing
        // is disabled.
        AnalyticsEventSystem.instance.SocialSharing("Facebook", sharePoint.ToString());

        if (!MlAppConfig.config.fbShareEnabled)
        {
            return;
        }

        // The image list needs an entry at the SharePoint's numeric value; the message goes
        // through Regex.Unescape before posting.
        MyFBConsole.mFB.postOnWall("Epic Cricket", System.Text.RegularExpressions.Regex.Unescape(TextForShare[sharePoint]),
                    MlAppConfig.config.ECLimageURL[(int)sharePoint], MlAppConfig.config.ECLimageURL[(int)sharePoint]);
        Hide();
    }
}
