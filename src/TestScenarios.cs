using UnityEngine;

/// <summary>
/// Switches that set up test situations in a match (forced shot, AI batting off, keeper logic).
/// All are off in normal play.
/// </summary>
public class TestScenarios : MonoBehaviour
{
    public static TestScenarios instance;

    public bool disableBattingAI;
    public bool IsNewSystem;
    public bool KeeperOutOfRange;
    public bool canForceShot;
    public ShotBase forceShot;
    public bool writingLogFile;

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

    public bool IsBattingAIDisabled()
    {
        return disableBattingAI;
    }
}
