using UnityEngine;

/// <summary>
/// The setX/setY/setZ/setXYZ forms of MyMath's helpers, called on the vector itself.
/// </summary>
public static class VectorSetExtensions
{
	public static Vector3 setX(this Vector3 v, float x) => MyMath.setX(v, x);
	public static Vector3 setY(this Vector3 v, float y) => MyMath.setY(v, y);
	public static Vector3 setZ(this Vector3 v, float z) => MyMath.setZ(v, z);
	public static Vector3 setXYZ(this Vector3 v, float x, float y, float z) => MyMath.setXYZ(v, x, y, z);
}
