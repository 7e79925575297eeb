/// <summary>
/// The bowling lines, as fractions of the way from the off-side wide marker (0) to the leg-side
/// wide marker (1) for the batsman on strike. The stumps stand at 0.5.
/// </summary>
public static class HorizontalPitchPositions
{
	// Wide outside off stump.
	public const float Off1Min = 0.05f;
	public const float Off1Max = 0.2f;
	// Outside off stump, in the corridor.
	public const float Off2Min = 0.2f;
	public const float Off2Max = 0.38f;
	// Off and middle stump.
	public const float Mid1Min = 0.38f;
	public const float Mid1Max = 0.5f;
	// Middle and leg stump.
	public const float Mid2Min = 0.5f;
	public const float Mid2Max = 0.6f;
	// Down the leg side.
	public const float Leg1Min = 0.6f;
	public const float Leg1Max = 0.75f;
}
