/*
 * Shows a contest reward overlay. Show picks single or multi mode from the reward count, fades in
 * a dark backdrop, plays particles and a sound, then waits two seconds before opening the matching
 * panel. OnClickOK closes the panel that status names, stops the effects and resets status, so
 * status links the three calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;                         


public class ContestRewardNotification : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; IsActive reads it, so an instance must have awoken before IsActive is used.
    /// </summary>
    public static ContestRewardNotification instance;

    [SerializeField]
    private RewardNotificationPanel singleRewardPanel;
    [SerializeField]
    private RewardNotificationPanel multiRewardPanel;
    [SerializeField]
    private CanvasGroup blackCanvasGroup;
    [SerializeField]
    private ParticleSystem rewardParticle;

    [Range(0, 2)]
    int status = 0;                                          
    public static bool IsActive
    {
        get
        {
            return (instance.status > 0);
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void Show(RewardInfo[] rewardInfos)
    {
        if(rewardInfos.Length == 1)
        {
            status = 1;
        }
        else if(rewardInfos.Length > 1)
        {
            status = 2;
        }
        else
        {
            status = 0;
            // An empty array leaves the overlay hidden and starts no coroutine.
            return;
        }

        blackCanvasGroup.gameObject.Show();
        blackCanvasGroup.Reveal(0.2f);
        rewardParticle.Play();
        SfxPlayer.sp.playSound(SfxClips.sp.piano, 0.75f);

        StartCoroutine(EnablePanel(rewardInfos));
    }

    IEnumerator EnablePanel(RewardInfo[] rewardInfos)
    {
        Debug.Log("ENABLING PANEL::::" + status);
        // Status is read after the wait, so an OK click within these two seconds sets it to 0 and
        // no panel opens.
        yield return new WaitForSeconds(2);
        if (status == 1)
        {
            singleRewardPanel.gameObject.Show();
            singleRewardPanel.Show(rewardInfos[0]);
        }
        else if (status == 2)
        {
            multiRewardPanel.gameObject.Show();
            multiRewardPanel.Show(rewardInfos);
        }
        Debug.Log("PANEL ENABLED:::: " +status);
    }

    public void OnClickShare()
    {
        if (MlAppConfig.config.fbShareEnabled)
        {
            ECLShare.instance.Share(SharePoint.CASH_WIN);
        }
    }

    public void OnClickOK()
    {
        if (status == 1)
        {
            singleRewardPanel.Hide();
            singleRewardPanel.gameObject.Hide();
        }
        else if (status == 2)
        {
            multiRewardPanel.Hide();
            multiRewardPanel.gameObject.Hide();
        }
        blackCanvasGroup.gameObject.Hide();
        rewardParticle.Stop();
        WalletManager.instance.isTapOnRefreshButton = false;
        CashLeagueContestHandler.instance.UpdateRewardNotificationApi();

        status = 0;
    }
}
