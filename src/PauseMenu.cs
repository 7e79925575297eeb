using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The match's pause menu: resume, autoplay, declare (a Test innings the user bats) and back to
/// the main menu.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static PauseMenu pm;

    public GameObject pausePanel;
    public GameObject declareButton;

    /// <summary>
    /// Set by a screen that returns to the pause menu, so that return shows no ad.
    /// </summary>
    public bool dontShowAdBackFromSomeScreen;

    void Awake()
    {
        pm = this;
    }

    void Start()
    {
        pausePanel.SetActive(false);
    }

    public void pauseBtn()
    {
        MyDebug._log("PauseMenu : pauseBtn()");
        // The pause screen comes up as the pause cut scene, after any cut scene playing now.
        if (!CutSceneManager.csm.containsInQueue(PauseCutScene.instance))
        {
            CutSceneManager.csm.addCutScene(PauseCutScene.instance);
        }
        Innings innings = Match.mmd.currentInnings;
        declareButton.SetActive(Match.mmd.gameMode.mode == Mode.TEST && innings != null && innings.isStarted && !innings.isAIBatting);
        if (dontShowAdBackFromSomeScreen)
        {
            dontShowAdBackFromSomeScreen = false;
        }
        else
        {
            AdSystem.instance.atAdSpot("Pause", AdSystem.modeSuffix(), null);
        }
    }

    public void resumeBtn()
    {
        MyDebug._log("PauseMenu : resumeBtn()");
        pausePanel.SetActive(false);
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
    }

    public void autoPlayBtn()
    {
        MyDebug._log("PauseMenu : autoPlayBtn()");
        pausePanel.SetActive(false);
        AutoPlayScreen.instance.show();
    }

    /// <summary>
    /// Ends the user's Test innings after the ball in play.
    /// </summary>
    public void declareBtn()
    {
        Innings innings = Match.mmd.currentInnings;
        if (Match.mmd.gameMode.mode == Mode.TEST && !innings.isAIBatting)
        {
            MyDebug._log("PauseMenu : declareBtn()");
            innings.declaredInnings = true;
        }
        resumeBtn();
    }

    public void mainMenuBtn(bool showAd)
    {
        MyDebug._log("PauseMenu : mainMenuBtn()");
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        if (showAd)
        {
            AdSystem.instance.atAdSpot("MainMenu");
        }
        SceneManager.LoadScene("MainMenu");
    }
}
