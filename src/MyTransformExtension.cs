/*
 * Compares and copies Transform world poses by passing their positions to the Vector3 distance
 * helpers.
 */
using UnityEngine;



public static class MyTransformExtension
{
	public static bool LessThan(this Transform orig, Transform compareTo, float? diff = null) => orig.position.LessThan(compareTo.position, diff);
	public static bool GreaterThan(this Transform orig, Transform compareTo, float? diff = null) => orig.position.GreaterThan(compareTo.position, diff);

    /// <summary>
    /// Copies only world position and rotation, so scale is left unchanged.
    /// </summary>
    public static void Set(this Transform orig, Transform transform)
    {
        orig.position = transform.position;
        orig.rotation = transform.rotation;
    }
}
