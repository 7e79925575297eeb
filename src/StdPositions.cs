using UnityEngine;

/// <summary>
/// The match scene's reference points: wickets, creases, wide markers, release points for each
/// bowling action and side, and where batsmen, runner, keeper and bowler stand. The ground runs
/// along z from the bowling end (negative) to the batting end (positive); x is across the pitch.
/// </summary>
public class StdPositions : MonoBehaviour
{
	public static StdPositions s;

	[Header("Wickets and creases")]
	public Transform battingWicket;
	public Transform bowlingWicket;
	public Transform battingCrease;
	public Transform bowlingCrease;
	public Transform altBattingCrease;
	public Transform altRunningCrease;
	public Transform CenterField;

	[Header("Wide markers")]
	public Transform widePositionLeft;
	public Transform widePositionRight;
	public Transform testWidePositionLeft;
	public Transform testWidePositionRight;

	[Header("Release points")]
	public Transform ReleasePos_FastLeft_RightSide;
	public Transform ReleasePos_FastLeft_LeftSide;
	public Transform ReleasePos_FastRight_RightSide;
	public Transform ReleasePos_FastRight_LeftSide;
	public Transform ReleasePos_SFastLeft_RightSide;
	public Transform ReleasePos_SFastLeft_LeftSide;
	public Transform ReleasePos_SFastRight_RightSide;
	public Transform ReleasePos_SFastRight_LeftSide;
	public Transform ReleasePos_SpinLeftLeg_RightSide;
	public Transform ReleasePos_SpinLeftLeg_LeftSide;
	public Transform ReleasePos_SpinLeftOff_RightSide;
	public Transform ReleasePos_SpinLeftOff_LeftSide;
	public Transform ReleasePos_SpinRightLeg_RightSide;
	public Transform ReleasePos_SpinRightLeg_LeftSide;
	public Transform ReleasePos_SpinRightOff_RightSide;
	public Transform ReleasePos_SpinRightOff_LeftSide;

	[Header("Batsman and runner")]
	public Transform batsmanIntPosLeft;
	public Transform batsmanIntPosRight;
	public Transform runnerIntPosLeft;
	public Transform runnerIntPosRight;
	public Transform batsmanTempPosLeft;
	public Transform batsmanTempPosRight;
	public Transform runnerTempPosLeft;
	public Transform runnerTempPosRight;
	public Transform batsmanPos;
	public Transform RunnerPos;

	[Header("Fielding side")]
	public Transform wicketkeeperPos;
	public Transform wicketKeeperRot;
	public Transform demoPositionForKeeper;
	public Transform demoPositionForBowler;
	public Transform BowlerGoesOutOfRunnersWayLeft;
	public Transform BowlerGoesOutOfRunnersWayRight;
	public Transform bowlerPos;
	public Transform captainPos;

	void Awake()
	{
		s = this;
	}
}
