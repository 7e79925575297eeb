/*
 * Holds eight fixed bowling-action presets: fast, sfast, and spin leg or off, each for either
 * bowling hand. Each preset carries start points for both sides of the wicket, release points, an
 * animator state name, an animator integer and timing values. The presets are shared static
 * instances, and currentAction points at the one chosen for the current bowler. InitialiseActions
 * overwrites every release point with scene markers before use. getReleasePosition then derives
 * the point where the ball leaves the hand from currentAction, the bowler type and the side.
 */
using UnityEngine;

public class BowlingAction {

	/// <summary>
	/// Printed in the debug log when bowling begins.
	/// </summary>
	public string actionName;
	/// <summary>
	/// Right-side start points use +x and left-side ones mirror them at -x; z sets run-up length:
	/// -17.747 fast, -27.5 sfast, -14 spin.
	/// </summary>
	public Vector3 startPositionRightSide;
	public Vector3 startPositionLeftSide;
	/// <summary>
	/// Release values passed to the constructor are replaced once InitialiseActions runs.
	/// </summary>
	public Vector3 releasePositionRightSide;
	public Vector3 releasePositionLeftSide;
	/// <summary>
	/// BowlerManager matches this name for the run-up state and the name plus "Left" for the
	/// release state, so it must equal the animator state names.
	/// </summary>
	public string animationStateName; // Animator State Name// This will be used to sync stuff up better
	/// <summary>
	/// Written to the animator's BL_BowlingAction integer; each preset uses a distinct value from 2
	/// to 9.
	/// </summary>
	public int Animator_BL_BowlingAction;
	/// <summary>
	/// Not a constructor parameter, so it is 0 for every preset here unless assigned elsewhere.
	/// </summary>
	public float relaxTimeNeededToField;
	public float readyToFieldDelta;
	public float animationLength;
    public float preDelay;

	/// <summary>
	/// Private, so the static presets below are the only instances. The three trailing floats are,
	/// in order, readyToFieldDelta, animationLength and preDelay.
	/// </summary>
	private BowlingAction(
            string actionName,
	        Vector3 startPositionRightSide,
	        Vector3 startPositionLeftSide,
            Vector3 releasePositionRightSide,
            Vector3 releasePositionLeftSide,
            string animationStateName,
            int Animator_BL_BowlingAction,
            float readyToFieldDelta,
            float animationLength,
            float preDelay
    ) {

		this.actionName = actionName;
		this.startPositionRightSide = startPositionRightSide;
		this.startPositionLeftSide = startPositionLeftSide;
        this.releasePositionRightSide = releasePositionRightSide;
        this.releasePositionLeftSide = releasePositionLeftSide;
		this.animationStateName = animationStateName;
		this.Animator_BL_BowlingAction = Animator_BL_BowlingAction;
		this.readyToFieldDelta = readyToFieldDelta;
		this.animationLength = animationLength;
        this.preDelay = preDelay;

	}

    /// <summary>
    /// Fast presets share start points and differ from each other only in name and animator
    /// integer.
    /// </summary>
    public static BowlingAction fastRight = new BowlingAction(
                                                                    "FastRight",
                                                                    new Vector3(1.1f, 0f , -17.747f),
                                                                    new Vector3(-1.1f, 0f, -17.747f),
                                                                    new Vector3(0.0f, -1f, 0f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    "FastRight",
                                                                    3,
                                                                    0.3f,
                                                                    0f,
                                                                    0f
                                                            );

    /// <summary>
    /// Starts 27.5 units back, the longest run-up, with the largest animationLength, 4.2.
    /// </summary>
    public static BowlingAction sfastRight = new BowlingAction(
                                                                    "SFastRight",
                                                                    new Vector3(1.1f, 0f, -27.5f),
                                                                    new Vector3(-1.1f, 0f, -27.5f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    "SFastRight",
                                                                    5,
                                                                    1.9f,
                                                                    4.2f,
                                                                    0.3f
                                                                );

    public static BowlingAction fastLeft = new BowlingAction(
                                                                    "FastLeft",
                                                                    new Vector3(1.1f, 0f, -17.747f),
                                                                    new Vector3(-1.1f, 0f, -17.747f),
                                                                    new Vector3(0.0f, -1f, 0f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    "FastLeft",
                                                                    2,
                                                                    0.3f,
                                                                    0f,
                                                                    0f
                                                            );

    public static BowlingAction sfastLeft = new BowlingAction(
                                                                    "SFastLeft",
                                                                    new Vector3(1.1f, 0f, -27.5f),
                                                                    new Vector3(-1.1f, 0f, -27.5f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    "SFastLeft",
                                                                    4,
                                                                    1.9f,
                                                                    4.2f,
                                                                    0.3f
            );

    /// <summary>
    /// All four spin presets share start points at 14 units; they differ in name, animator integer
    /// and animationLength.
    /// </summary>
    public static BowlingAction spinLeftLeg = new BowlingAction(
                                                                    "SpinLeftLeg",
                                                                    new Vector3(0.9f, 0f, -14f),
                                                                    new Vector3(-0.9f, 0f, -14f),
                                                                    new Vector3(0.0f,0f,0f),
                                                                    new Vector3(0.0f, 0f, 0f),
                                                                    "SpinLeftLeg",
                                                                    6,
                                                                    0f,
                                                                    2.93f,
                                                                    0.3f
                                                            );
   
    public static BowlingAction spinLeftOff = new BowlingAction(
                                                                    "SpinLeftOff",
                                                                    new Vector3(0.9f, 0f, -14f),
                                                                    new Vector3(-0.9f, 0f, -14f),
                                                                    new Vector3(0.0f,0f,0f),
                                                                new Vector3(0.0f, 0f, 0f),
                                                                    "SpinLeftOff",
                                                                    7,
                                                                    0f,
                                                                    2.88f,
                                                                    0.3f
                                                            );

    public static BowlingAction spinRightLeg = new BowlingAction(
                                                                    "SpinRightLeg",
                                                                    new Vector3(0.9f, 0f, -14f),
                                                                    new Vector3(-0.9f, 0f, -14f),
                                                                    new Vector3(0.0f,0f,0f),
                                                                new Vector3(0.0f, 0f, 0f),
                                                                    "SpinRightLeg",
                                                                    8,
                                                                    0f,
                                                                    2.83f,
                                                                    0.3f
                                                            );

    public static BowlingAction spinRightOff = new BowlingAction(
                                                                    "SpinRightOff",
                                                                    new Vector3(0.9f, 0f, -14f),
                                                                    new Vector3(-0.9f, 0f, -14f),
                                                                    new Vector3(0.0f,0f,0f),
                                                                new Vector3(0.0f, 0f, 0f),
                                                                    "SpinRightOff",
                                                                    9,
                                                                    0f,
                                                                    2.73f,
                                                                    0.3f
                                                            );

    /// <summary>
    /// Null until BowlerManager.loadBowlerCharacteristics assigns it; beginBowling and
    /// getReleasePosition read it without a null check.
    /// </summary>
    public static BowlingAction currentAction;

    /// <summary>
    /// Needs StdPositions.s and all sixteen markers present. Called from BowlerManager.Start and
    /// again from each beginBowling.
    /// </summary>
    public static void InitialiseActions()
    {
        fastLeft.releasePositionRightSide = StdPositions.s.ReleasePos_FastLeft_RightSide.position;
        fastRight.releasePositionRightSide = StdPositions.s.ReleasePos_FastRight_RightSide.position;

        sfastLeft.releasePositionRightSide = StdPositions.s.ReleasePos_SFastLeft_RightSide.position;
        sfastRight.releasePositionRightSide = StdPositions.s.ReleasePos_SFastRight_RightSide.position;

        spinLeftLeg.releasePositionRightSide = StdPositions.s.ReleasePos_SpinLeftLeg_RightSide.position;
        spinLeftOff.releasePositionRightSide = StdPositions.s.ReleasePos_SpinLeftOff_RightSide.position;

        spinRightLeg.releasePositionRightSide = StdPositions.s.ReleasePos_SpinRightLeg_RightSide.position;
        spinRightOff.releasePositionRightSide = StdPositions.s.ReleasePos_SpinRightOff_RightSide.position;

        fastLeft.releasePositionLeftSide = StdPositions.s.ReleasePos_FastLeft_LeftSide.position;
        fastRight.releasePositionLeftSide = StdPositions.s.ReleasePos_FastRight_LeftSide.position;

        sfastLeft.releasePositionLeftSide = StdPositions.s.ReleasePos_SFastLeft_LeftSide.position;
        sfastRight.releasePositionLeftSide = StdPositions.s.ReleasePos_SFastRight_LeftSide.position;

        spinLeftLeg.releasePositionLeftSide = StdPositions.s.ReleasePos_SpinLeftLeg_LeftSide.position;
        spinLeftOff.releasePositionLeftSide = StdPositions.s.ReleasePos_SpinLeftOff_LeftSide.position;

        spinRightLeg.releasePositionLeftSide = StdPositions.s.ReleasePos_SpinRightLeg_LeftSide.position;
        spinRightOff.releasePositionLeftSide = StdPositions.s.ReleasePos_SpinRightOff_LeftSide.position;
    }

    /// <summary>
    /// Reads the static currentAction and BowlerManager's current bowler, not this instance, so
    /// calling it on any preset gives the same result. bowlingSide follows the usual sign rule.
    /// </summary>
    public Vector3 getReleasePosition(float bowlingSide)
    {
        // On the first load outside save mode, a fixed point is returned for either side and any
        // bowler type.
        if (PreLoadMethodsAndTextures.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
        {
            Vector3 releaseposition1 = new Vector3(-0.8f, 2.0f, -7.7f);
            MyDebug._log(string.Format("<color=blue>Release position (in) : {0} </color>", releaseposition1));
            return releaseposition1;

        }
        // Sfast and spin bowlers use the stored release point for each side directly.
        if (BowlerManager.bm.currentBowler.info.ability.isSFastBowler || BowlerManager.bm.currentBowler.info.ability.isSpinBowler)
        {
            return bowlingSide > 0f ? BowlingAction.currentAction.releasePositionRightSide : BowlingAction.currentAction.releasePositionLeftSide;
        }
        // For other bowlers the left release is derived: the right release shifted by the left
        // start point minus the right one. For fastRight, the start points differ by (-2.2, 0, 0),
        // so a right release (x, y, z) gives a left release (x-2.2, y, z), and the left release
        // marker is not read.
        return bowlingSide > 0f ? BowlingAction.currentAction.releasePositionRightSide : (BowlingAction.currentAction.releasePositionRightSide - BowlingAction.currentAction.startPositionRightSide + BowlingAction.currentAction.startPositionLeftSide);
        
    }

}
