using UnityEngine;

/// <summary>
/// The dark cover shown while a log-in is under way; MyFBConsole hides it when the log-in answers.
/// </summary>
public class BlackScreen : MonoBehaviour
{
    public static BlackScreen bs;

    void Awake()
    {
        bs = this;
    }
}
