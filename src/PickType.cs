/// <summary>
/// The ways a fielder takes the ball. Fld_PickType is the value given to the animator's
/// Fld_PickType parameter; pickAnimationDuration is how long before the ball arrives the pick
/// animation starts.
/// </summary>
public class PickType
{
	public string pickName;
	public int Fld_PickType;
	public float pickAnimationDuration;

	/// <summary>
	/// How far ahead (seconds) a rolling ball is projected when the early pick aims at it.
	/// </summary>
	public static float timeRequiredByReachEarlyNormalPickToPick = 0.35f;

	public static PickType catchPick = new PickType("catchPick", 1, 0.4f);
	public static PickType slidePick = new PickType("slidePick", 2, 0.45f);
	public static PickType divePick = new PickType("divePick", 3, 0.5f);
	public static PickType runningPick = new PickType("runningPick", 4, 0.3f);
	public static PickType reachEarlyNormalPick = new PickType("reachEarlyNormalPick", 8, 0.35f);
	public static PickType diveCatch = new PickType("diveCatch", 11, 0.5f);
	public static PickType pickOnly = new PickType("pickOnly", 14, 0.345f);
	public static PickType underArmPick = new PickType("underArmPick", 12, 0.345f);
	public static PickType innerPick = new PickType("innerPick", 13, 0.345f);

	private PickType(string pickName, int Fld_PickType, float pickAnimationDuration)
	{
		this.pickName = pickName;
		this.Fld_PickType = Fld_PickType;
		this.pickAnimationDuration = pickAnimationDuration;
	}
}
