/*
 * Sends session start and end analytics events as the app resumes or pauses, tagging the end event
 * with the current screen and an ad-impact flag. On each pause change it picks those two values
 * from the loaded scene's name, asking LoadGameMenu or MatchSummary in the menu and match scenes.
 * Any other scene keeps the previous values.
 */
using UnityEngine;

public class SessionStartEndCallScript : MonoBehaviour
{
    public string currentScreen;

    /// <summary>
    /// Assigned in every Awake, so the most recently awakened copy is the one referenced.
    /// </summary>
    public static SessionStartEndCallScript instance;
    public bool isInningShown;
    void Awake()
    {
        instance = this;
        isInningShown = false;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnApplicationPause(bool isPaused)
    {
        if (Application.loadedLevelName == "splashCricket")
        {
            currentScreen = "Splash";
            
            adImpact = "False";
        }
        else if (Application.loadedLevelName == "DailySpin")
        {
            currentScreen = "DailySpin";
            
            adImpact = "False";
        }
        else if (Application.loadedLevelName == "MainMenu")
        {
            currentScreen = LoadGameMenu.instance.currentScreen;
            
            adImpact = "False";
        }
        else if (Application.loadedLevelName == "GameSceneG")
        {
            currentScreen = MatchSummary.ms.currentScreen;
            
            adImpact = MatchSummary.ms.isAdImpact.ToString();
        }
        else if (Application.loadedLevelName == "LoadingScreen")
        {
            currentScreen = "LoadingScreen";
            
            adImpact = "False";
        }
        // Called when the game is paused and when reopened! 
        if (isPaused)
        {
            TDEndSessionEventCall();
        }
        else
        {
            TDStartSessionEventCall();
        }
    }

    void TDStartSessionEventCall()
    {
        // The null-conditional call skips the event when no AnalyticsEventSystem instance exists.
        AnalyticsEventSystem.instance?.TDStart_session();

    }

    public void TDEndSessionEventCall()
    {
        // Sends the values chosen in OnApplicationPause plus the advanced batting controls setting
        // from Prefences.p.
        AnalyticsEventSystem.instance?.TDEnd_Session(currentScreen, adImpact, Prefences.p.hasAdvanceBattingControls());
    }

    /// <summary>
    /// Starts as "False" so an end event sent before any scene match still carries a value.
    /// </summary>
    public string adImpact = "False";
}
