/*
 * Replaces single Vector3 components and tests whether two points lie within or beyond a distance.
 */
using UnityEngine;



public static class MyVectorExtensions
{
    public static Vector3 Flat(this Vector3 orig, float v = 0f) => orig.Set(y: v);
    public static Vector3 Set(this Vector3 orig, float? x = null, float? y = null, float? z = null) => new Vector3(x ?? orig.x, y ?? orig.y, z ?? orig.z);
    /// <summary>
    /// Compares squared lengths to skip a square root: (3,4,0) against the origin with diff 6 gives
    /// 25 &lt; 36, so true.
    /// </summary>
    public static bool LessThan(this Vector3 orig, Vector3 compareTo, float? diff = null) => (orig - compareTo).sqrMagnitude < (diff.HasValue ? diff.Value * diff.Value : Mathf.Epsilon);
    public static bool GreaterThan(this Vector3 orig, Vector3 compareTo, float? diff = null) => (orig - compareTo).sqrMagnitude > (diff ?? Mathf.Epsilon) * (diff ?? Mathf.Epsilon);
}
