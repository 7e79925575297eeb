using UnityEngine;

/// <summary>
/// The two sets of stumps: their animators (the break animations) and the glow of the batting
/// end's stumps.
/// </summary>
public class WicketCollider : MonoBehaviour
{
	public static WicketCollider wcl;

	public Animator wickets;
	public Animator bowlerWickets;
	public GlowingWicket glw;

	void Awake()
	{
		wcl = this;
	}

	/// <summary>
	/// The delivery hits the batting end's stumps: they break and the batsman is bowled (a no-ball
	/// or free hit is not out, as the innings records it).
	/// </summary>
	public void ballHitStumps(BallChar bc)
	{
		wickets.SetTrigger(AnHash.WicketBreakCenter);
		bc.isWicket = true;
		bc.outType = OUT_TYPE.BOLD;
		MyDebug._log("Bowled");
	}

	/// <summary>
	/// Both sets of stumps stand again: pending break triggers cleared, animators back at rest.
	/// </summary>
	public void resetWickets()
	{
		reset(wickets);
		reset(bowlerWickets);
	}

	private void reset(Animator a)
	{
		a.ResetTrigger(AnHash.WicketBreakCenter);
		a.ResetTrigger(AnHash.WicketBreakLeft);
		a.ResetTrigger(AnHash.WicketBreakRight);
		a.Play("Idle", 0, 0f);
	}
}
