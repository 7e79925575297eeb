/// <summary>
/// The keeper's takes. catchNumber is the value given to the animator's WK_CatchNumber;
/// animationLeadTime is how long before the ball arrives the take starts. currentWKCatch is the
/// take WicketKeeperManager.CanCatchWK chose for the ball on its way.
/// </summary>
public class WK_CatchType
{
	public string catchName;
	public int catchNumber;
	public float animationLeadTime;

	public static WK_CatchType CenterLow = new WK_CatchType("CenterLow", 1, 0.3f);
	public static WK_CatchType CenterMid = new WK_CatchType("CenterMid", 2, 0.3f);
	public static WK_CatchType LeftLow = new WK_CatchType("LeftLow", 3, 0.35f);
	public static WK_CatchType LeftMid = new WK_CatchType("LeftMid", 4, 0.35f);
	public static WK_CatchType LeftHigh = new WK_CatchType("LeftHigh", 5, 0.4f);
	public static WK_CatchType RightLow = new WK_CatchType("RightLow", 6, 0.35f);
	public static WK_CatchType RightMid = new WK_CatchType("RightMid", 7, 0.35f);
	public static WK_CatchType RightHigh = new WK_CatchType("RightHigh", 8, 0.4f);
	public static WK_CatchType LeftDive = new WK_CatchType("LeftDive", 9, 0.5f);
	public static WK_CatchType RightDive = new WK_CatchType("RightDive", 10, 0.5f);
	/// <summary>
	/// Marks a ball outside every height band: no take fits it.
	/// </summary>
	public static WK_CatchType TestCatch = new WK_CatchType("TestCatch", 0, 0.3f);

	public static WK_CatchType currentWKCatch = CenterMid;

	private WK_CatchType(string catchName, int catchNumber, float animationLeadTime)
	{
		this.catchName = catchName;
		this.catchNumber = catchNumber;
		this.animationLeadTime = animationLeadTime;
	}

	public bool IsTest()
	{
		return this == TestCatch;
	}

	public override string ToString()
	{
		return catchName;
	}
}
