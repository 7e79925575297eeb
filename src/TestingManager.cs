using UnityEngine;

/// <summary>
/// Switches for testing builds. In a release build they are all off except that the multiplayer
/// menu walkthrough follows its saved flag.
/// </summary>
public class TestingManager : MonoBehaviour
{
    public static TestingManager instance;

    public static bool isLoggingEnable;
    public static bool enableModelCustomizationScreen;

    public bool DebugLinesBowlingAI;
    public bool makeMPMainMenuTutorialActive = true;
    public bool makeMPMainMenuTutorialAlwaysActive;
    public bool returnTestCampaignData;

    /// <summary>
    /// The model customization test screen, shown in place of the player edit flow while on.
    /// </summary>
    public GameObject modelCustomizationScreen;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Turns the model customization test screen off.
    /// </summary>
    public void handleModelCustomization()
    {
        enableModelCustomizationScreen = false;
        if (modelCustomizationScreen != null)
        {
            modelCustomizationScreen.SetActive(false);
        }
    }
}
