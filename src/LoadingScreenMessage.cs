/*
 * Holds static state for a loading screen: seven fixed messages and an index into them, which each
 * Start resets to zero, so every component of this kind that starts sends the sequence back to its
 * first message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LoadingScreenMessage : MonoBehaviour
{
    public static bool calledFromGamescene = false;
    public static int index = 0;

    public static string[] loadingMsgs = {
        "Teams have arrived at the stadium...",
        "Ground staff is preparing the pitch...",
        "Players are having net session...",
        "The crowd has started entering the stadium...",
        "Captains are inspecting pitch condition...",
        "Teams are getting ready to play a match...",
        "Looks like it's going to be an Epic game..."
    };

    private void Start()
    {
        index = 0;
        Debug.LogError("Start LoadingScreenMessage=============");
    }

    private void Update()
    {
    }
}
