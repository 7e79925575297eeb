using System.Collections;
using UnityEngine;

/// <summary>
/// The short fade that covers a cut from one camera to another.
/// </summary>
public class TransitionEffectManager : MonoBehaviour
{
    public static TransitionEffectManager TEM;

    public CanvasGroup fade;
    public float fadeTime = 0.5f;

    void Awake()
    {
        TEM = this;
        fade.alpha = 0;
    }

    /// <summary>
    /// After delay seconds the screen goes dark at once and clears over fadeTime. A new call
    /// restarts the effect.
    /// </summary>
    public void PlayTransitionEffect(float delay)
    {
        StopAllCoroutines();
        StartCoroutine(transition(delay));
    }

    IEnumerator transition(float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        fade.alpha = 1;
        float t = 0;
        while (t < fadeTime)
        {
            t += Time.deltaTime;
            fade.alpha = 1 - Mathf.Clamp01(t / fadeTime);
            yield return null;
        }
        fade.alpha = 0;
    }
}
