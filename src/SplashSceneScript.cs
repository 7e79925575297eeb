using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The splash scene's script. It reports the game's data package available, which lets
/// ServerDataConfigPlayers and ServerDataConfigTeams load the bundled data, waits until the teams
/// report the set-up complete, then opens the main menu.
/// </summary>
public class SplashSceneScript : MonoBehaviour
{
    public static SplashSceneScript instance;

    /// <summary>
    /// The data package (on Android the expansion file) is readable. Here the data is bundled with
    /// the game, so it is available from the start.
    /// </summary>
    public bool obbIsAvailable;

    /// <summary>
    /// Set when the player was sent to the device settings; the package is checked again when the
    /// game comes back.
    /// </summary>
    public bool redirectToSettings;

    public string nextScene = "MainMenu";

    void Awake()
    {
        instance = this;
        obbIsAvailable = checkObb();
    }

    void Start()
    {
        StartCoroutine(waitForDataAndLoadMenu());
    }

    bool checkObb()
    {
        return Resources.Load("Player_data_demo", typeof(TextAsset)) != null && Resources.Load("File", typeof(TextAsset)) != null;
    }

    IEnumerator waitForDataAndLoadMenu()
    {
        while (!ServerDataConfigTeams.serverDataLoadingComplete)
        {
            yield return null;
        }
        MyDebug._log("SplashSceneScript: data loaded, ", AllPlayerData.apd.allplayerInfo.Length, " players, ", AllTeamData.atd.allTeams.Length, " teams");
        SceneManager.LoadScene(nextScene);
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus && redirectToSettings)
        {
            redirectToSettings = false;
            obbIsAvailable = checkObb();
        }
    }
}
