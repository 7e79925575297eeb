/// <summary>
/// How a delivery was bowled: FAST for fast bowlers, SWING for every other kind.
/// </summary>
public enum BallType
{
	FAST,
	SWING
}
