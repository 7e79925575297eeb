/*
 * Pulses this object's scale every frame in a coroutine until resetToOriginal stops it and puts
 * back the scale that startBounce first recorded.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pulses a UI element's scale to draw the eye, until resetToOriginal puts the scale back.
/// </summary>
public class BounceEffectUI : MonoBehaviour
{
    public bool isBouncing;
    public float bounceScale = 1.1f;
    public float bounceSpeed = 4f;

    private Vector3 originalScale;
    /// <summary>
    /// Only the first recorded scale is kept.
    /// </summary>
    private bool hasOriginalScale;

    public void startBounce()
    {
        if (isBouncing)
        {
            return;
        }
        if (!hasOriginalScale)
        {
            originalScale = transform.localScale;
            hasOriginalScale = true;
        }
        StopAllCoroutines();
        isBouncing = true;
        StartCoroutine(bounce());
    }

    IEnumerator bounce()
    {
        float t = 0f;
        while (isBouncing)
        {
            t += Time.deltaTime;
            // With bounceScale 1.1 the factor runs from 1 to 1.1. Taking the absolute value of the
            // sine makes a peak every pi/bounceSpeed seconds, about 0.79 s at speed 4.
            transform.localScale = originalScale * (1f + (bounceScale - 1f) * Mathf.Abs(Mathf.Sin(t * bounceSpeed)));
            yield return null;
        }
    }

    public void resetToOriginal()
    {
        isBouncing = false;
        StopAllCoroutines();
        // If startBounce never ran, the scale is left as it is.
        if (hasOriginalScale)
        {
            transform.localScale = originalScale;
        }
    }
}
