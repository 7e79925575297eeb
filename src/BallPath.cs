using UnityEngine;

/// <summary>
/// The flight of a struck ball under gravity, and the conversions between a delivery's spin or
/// swing value and the turn it takes at the bounce.
/// </summary>
public class BallPath
{
	/// <summary>
	/// Degrees of turn at the bounce for one unit of spin/swing (after the pitch factor).
	/// </summary>
	public const float degreesPerSpinSwing = 0.5f;

	public Vector3 startPosition;
	public Vector3 velocity;

	public BallPath(Vector3 startPosition, Vector3 velocity)
	{
		this.startPosition = startPosition;
		this.velocity = velocity;
	}

	/// <summary>
	/// Seconds from the start of the flight until the ball comes down through the given height.
	/// A ball that never rises that high gives the time of its highest point.
	/// </summary>
	public float timeForBallToReachCatchHeight(float height)
	{
		float g = BallDeliverer.gravity;
		// y(t) = y0 + vy t - g t^2 / 2 = height; the later root is the way down.
		float disc = velocity.y * velocity.y + 2f * g * (startPosition.y - height);
		if (disc < 0f)
		{
			return Mathf.Max(0f, velocity.y / g);
		}
		return (velocity.y + Mathf.Sqrt(disc)) / g;
	}

	/// <summary>
	/// The spin/swing value that turns the ball by the given angle (degrees, positive toward +x
	/// for a ball travelling toward +z) at the bounce.
	/// </summary>
	public static float angleToSpinSwing(float angle)
	{
		return angle / degreesPerSpinSwing;
	}

	/// <summary>
	/// The turn at the bounce for a spin/swing value: a rotation about the vertical axis.
	/// </summary>
	public static Quaternion spinSwingToRotation(float spinSwing)
	{
		return Quaternion.AngleAxis(spinSwing * degreesPerSpinSwing, Vector3.up);
	}

	/// <summary>
	/// Seconds from release until the current delivery reaches the given z.
	/// </summary>
	public static float getBallTimeAtZ(float z)
	{
		return BallDeliverer.bd.timeToReachZfromBalledPosition(z);
	}
}
