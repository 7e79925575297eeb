/// <summary>
/// The walk-in clips of the team walk-in cut scene; each value is the animator's WalkNumber.
/// </summary>
public enum CUTSCENE_BOWLER_CLIPS
{
	BT_NORMAL_WALK,
	BT_NORMAL_WALK2,
	BT_NORMAL_WALK_2,
	BT_NORMAL_WALK_CU_1,
	BT_WALK_1SHOT,
	BT_WALK_1SHOT_INTRO_1,
	BT_WALK_1SHOT_INTRO_2,
	BT_RUN_TO_BATSMAN
}
