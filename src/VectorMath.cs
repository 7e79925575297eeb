/*
 * Divides one vector by another component by component, and a zero divisor gives infinity or NaN
 * instead of throwing.
 */
using UnityEngine;

public class VectorMath
{
	public static Vector3 divideValues(Vector3 numerator, Vector3 denominator)
	{
		numerator.x /= denominator.x;
		numerator.y /= denominator.y;
		numerator.z /= denominator.z;
		return numerator;
	}
}
