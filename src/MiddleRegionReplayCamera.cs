using UnityEngine;

/// <summary>
/// The region around the pitch (whole metres) in which the review replay follows the ball.
/// </summary>
public class MiddleRegionReplayCamera : MonoBehaviour
{
	public static MiddleRegionReplayCamera instance;

	public int xFactorPositive = 3;
	public int xFactorNegative = -3;
	public int zFactorPositive = 12;
	public int zFactorNegative = -12;

	void Awake()
	{
		instance = this;
	}
}
