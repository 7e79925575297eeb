using System;

/// <summary>
/// The game's tunable configuration. config holds the values the game uses when no remote
/// configuration has replaced them.
/// </summary>
[Serializable]
public class MlAppConfig
{
    public static MlAppConfig config = new MlAppConfig();

    // Tutorial
    public bool forceTutorial = false;
    public bool optionalTutorial = false;
    public bool directTutorial = true;

    // Match play
    public bool disableBowlingAI = false;
    public bool oldKeeperEnabled = false;
    public bool newKeeperLogic = true;
    public float runoutBuffer = 0.1f;
    public float innerCircleRadiusForFielding = 27.4f;
    public float directHitChance = 0.3f;

    // Multiplayer matchmaking waits (seconds)
    public int matching4Time = 20;
    public int matching2Time = 10;
    public int matchingBotTime = 10;
    public int wait_for_cancel = 5;

    // Platform
    public bool exitAdsEnabled = true;
    public bool localNotificationActive = true;
    public bool fbShareEnabled = true;
    /// <summary>
    /// The image shared for each SharePoint, in its order: the game's share image (as MyFBConsole's own share) for each.
    /// </summary>
    public string[] ECLimageURL = { ShareImage, ShareImage, ShareImage, ShareImage, ShareImage };
    const string ShareImage = "https://images.example/EpicCricket1024.png";
    /// <summary>
    /// The size shown for each downloadable content pack (slot 0 the Hindi commentary, 1 to 8 the stadiums); unknown until
    /// a remote configuration gives them.
    /// </summary>
    public string[] assetBundleSize = { "", "", "", "", "", "", "", "", "" };

    /// <summary>
    /// The custom tour's series kinds (match counts, default, game mode, order shown): the game's own defaults.
    /// </summary>
    public CustomSeriesConfig[] customSeriesConfig = CustomTourManager.getDefaultSeriesConfig();
}
