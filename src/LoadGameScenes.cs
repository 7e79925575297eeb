using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match scene's stat screens shown between balls: the partnership, the runner's stats and the
/// pause screen. It ends the cut scene that showed each once the screen is done.
/// </summary>
public class LoadGameScenes : MonoBehaviour
{
    public static LoadGameScenes instance;

    // Backgrounds of the two sides' flags in multiplayer matches.
    public Color mpYourTeamBgColor = new Color32(30, 60, 140, 255);
    public Color mpOppoTeamBgColor = new Color32(160, 30, 30, 255);

    /// <summary>
    /// Seconds a stat screen stays up.
    /// </summary>
    public float statScreenTime = 3f;

    public bool partnershipScreen;
    float partnershipShownAt;

    [Header("Partnership")]
    public GameObject partnershipPanel;
    public Text partnershipRunsText;
    public Text batsmanText;
    public Text runnerText;

    [Header("Runner")]
    public GameObject runnerStatsPanel;
    public Text runnerNameText;
    public Text runnerRunsText;

    void Awake()
    {
        instance = this;
        partnershipPanel.SetActive(false);
        runnerStatsPanel.SetActive(false);
    }

    /// <summary>
    /// The runs since the last wicket fell, and the two batsmen's scores.
    /// </summary>
    public void loadPartnershipStats()
    {
        Innings innings = Match.mmd.currentInnings;
        OverManagement om = innings.overManager;
        int runsAtLastWicket = om.fowDeliveries.Count > 0 ? om.fowDeliveries[om.fowDeliveries.Count - 1].scoreTillThisDelivery : 0;
        partnershipRunsText.text = "PARTNERSHIP " + (om.totalRuns - runsAtLastWicket);
        Player batsman = innings.battingTeam.currentBatsman;
        Player runner = innings.battingTeam.runner;
        batsmanText.text = batsman.info.name + " " + batsman.runsScored + " (" + batsman.ballsFaced + ")";
        runnerText.text = runner.info.name + " " + runner.runsScored + " (" + runner.ballsFaced + ")";
        partnershipPanel.SetActive(true);
        partnershipShownAt = Time.time;
    }

    public void loadRunnerstats()
    {
        Player runner = Match.mmd.currentInnings.battingTeam.runner;
        runnerNameText.text = runner.info.name;
        runnerRunsText.text = runner.runsScored + " (" + runner.ballsFaced + ")";
        runnerStatsPanel.SetActive(true);
        StartCoroutine(endRunnerStats());
    }

    IEnumerator endRunnerStats()
    {
        yield return new WaitForSeconds(statScreenTime);
        runnerStatsPanel.SetActive(false);
        CurrentRunnerStatsCutScene.instance.cutSceneEnded = true;
    }

    /// <summary>
    /// The pause menu's screen (PauseMenu.pausePanel), shown when the pause cut scene comes up; time stands still until it
    /// is closed.
    /// </summary>
    public void loadpauseScreen()
    {
        Time.timeScale = 0;
        PauseMenu.pm.pausePanel.SetActive(true);
    }

    /// <summary>
    /// Runs each frame of the partnership and pause cut scenes: the partnership screen ends after
    /// its time, the pause cut scene once the pause screen has been closed.
    /// </summary>
    public void Update2()
    {
        if (partnershipScreen)
        {
            if (Time.time - partnershipShownAt >= statScreenTime)
            {
                partnershipScreen = false;
                partnershipPanel.SetActive(false);
                CurrentPartnerShipStatsCutscene.instance.cutSceneEnded = true;
            }
        }
        else if (PauseCutScene.instance != null && !PauseCutScene.instance.cutSceneEnded && !PauseMenu.pm.pausePanel.activeSelf)
        {
            PauseCutScene.instance.cutSceneEnded = true;
        }
    }
}
