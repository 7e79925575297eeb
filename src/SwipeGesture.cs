/*
 * Compares a swipe's direction with another by the cosine of the angle between them.
 */
using UnityEngine;
public class SwipeGesture
{

    public Vector3 direction;
    public static Vector3 DOWN = new Vector3(0, -1, 0);

    public bool IsInDirection(Vector3 direction, float magnitudeThreshold)
    {
        // Both vectors are normalized, so a threshold of 0.7 accepts angles under about 45
        // degrees.
        return (Vector3.Dot(direction.normalized, this.direction.normalized) > magnitudeThreshold);
    }
}
