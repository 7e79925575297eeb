/*
 * Extension methods fade a CanvasGroup's alpha between 0 and 1 through a MEC coroutine, and switch
 * a GameObject on or off. Reveal and Hide pass their range to one shared UtilityCoroutines
 * instance. Its LerpAlpha sets the start alpha, interpolates by elapsed time each frame, then sets
 * the end value.
 */
using MEC;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CanvasGroupExtensions
{
    static UtilityCoroutines utility = new UtilityCoroutines();

    public static void Reveal(this CanvasGroup canvasGroup, float inTime = 0.5f)
    {
        Debug.LogError(canvasGroup.gameObject.name);
        // A duration whose magnitude is below Mathf.Epsilon, such as 0, becomes 0.5 seconds, so
        // LerpAlpha never divides by zero; a negative duration skips the loop and sets alpha
        // straight to the end value.
        Timing.RunCoroutine(utility.LerpAlpha(0, 1, canvasGroup, Math.Abs(inTime) < Mathf.Epsilon ? .5f : inTime));
    }

    public static void Hide(this CanvasGroup canvasGroup, float inTime = 0.5f)
    {
        Timing.RunCoroutine(utility.LerpAlpha(1, 0, canvasGroup, Math.Abs(inTime) < Mathf.Epsilon ? .5f : inTime));
    }

    public static void Show(this GameObject gameObject)
    {
        gameObject.SetActive(true);
    }

    public static void Hide(this GameObject gameObject)
    {
        gameObject.SetActive(false);
    }
}

public class UtilityCoroutines
{
    public IEnumerator<float> LerpAlpha(float startValue, float endValue,
                                        CanvasGroup canvasGroup, float inTime)
    {
        float _timer = Time.time;
        canvasGroup.alpha = startValue;

        while (Mathf.Abs(Time.time - _timer) < inTime)
        {
            // The fraction is elapsed time over duration: 0.25 s into 0.5 s gives 0.5, or half
            // alpha. The last frame usually falls short of 1, and the assignment after the loop
            // covers that.
            canvasGroup.alpha = Mathf.Lerp(startValue, endValue, Mathf.Abs(Time.time - _timer) / inTime);
            yield return Timing.WaitForOneFrame;
            Debug.Log(canvasGroup.alpha);
        }
        canvasGroup.alpha = endValue;
    }
}
