/// <summary>
/// The bowling lengths, as fractions of the way from the release point (0) to the chosen line
/// point at the batting crease (1).
/// </summary>
public static class VerticalPitchDivisions
{
	public const float ShortMin = 0.42f;
	public const float ShortMax = 0.55f;
	public const float GoodMin = 0.55f;
	public const float GoodMax = 0.68f;
	public const float FullMin = 0.68f;
	public const float FullMax = 0.88f;
	public const float YorkMin = 0.88f;
	public const float YorkMax = 0.97f;
}
