/// <summary>
/// Settings fixed when the game is built.
/// </summary>
public static class CustomBuildSettings
{
    /// <summary>
    /// High-end builds give every player his own model; others share one model per team.
    /// </summary>
    public static bool isForHighEndDevices = false;

    /// <summary>
    /// Whether a match saved by another version of the game may be resumed.
    /// </summary>
    public static bool isSaveModeCompatible = false;

    /// <summary>
    /// The time scale of normal play, to which pauses and slow motion return.
    /// </summary>
    public static float timeScale_Normal = 1f;
}
