/*
 * Exposes a singleton with two inspector toggles, so other scripts can read these settings through
 * instance.
 */
using UnityEngine;
using MEC;

public class SwitchingCoroutine : MonoBehaviour
{
    public static SwitchingCoroutine instance;
    void Awake()
    {
        // With several copies in a scene, instance ends up as whichever ran Awake last.
        instance = this;
    }
    [Header("Coroutines")]
    public bool Switch_To_MEC;
    [Header("PreCompilation")]
    public bool IsPreCompiling;
}
