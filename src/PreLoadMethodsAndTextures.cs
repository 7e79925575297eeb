using UnityEngine;

/// <summary>
/// Marks the warm-up pass of the match scene's first load, during which the bowling and shot
/// methods run once on a made-up ball without playing it.
/// </summary>
public class PreLoadMethodsAndTextures : MonoBehaviour
{
    public static bool isFirstTimeLoading;
}
