using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The user's bowling controls: where the ball pitches (the bounce marker), its speed, its swing or
/// spin, the side of the stumps to bowl from, and the special ball chosen on SpecialBallPanel. The
/// controls open on each ball the user bowls with BowlingAI's suggestion for it, and the choices
/// stay open to change until halfway through the run-up, when BowlerManager hides them.
/// </summary>
public class BowlingUser : MonoBehaviour
{
	public static BowlingUser bUI;

	public GameObject bowlingControlsGO;
	public Animator bowlingControlsAnimator;
	public HideByAlpha bowlingControlsHideByAlpha;
	public GameObject leftSideSelector;
	public GameObject rightSideSelector;
	public Slider speedSlider;
	public Slider spinSwingSlider;
	public Text speedText;

	public bool hasPressedSpecialShot;
	public SpecialBallProperty sbp;

	/// <summary>
	/// The ball shown on the controls: where it pitches, its speed and its swing or spin.
	/// </summary>
	public Vector3 bouncePosition;
	public float speed;
	public float spinSwing;

	// The last ball bowled when the controls were opened, so that they open once for each ball.
	BallChar openedAfterBall;

	void Awake()
	{
		bUI = this;
	}

	void Update()
	{
		if (Match.mmd == null || Match.mmd.currentInnings == null)
		{
			return;
		}
		Innings innings = Match.mmd.currentInnings;
		BallChar lastBall = BallInformationHolder.ballInfo.ballchar;
		if (innings.inningStates == InningStates.bowlerWaiting && !innings.isAIBowling && lastBall != openedAfterBall)
		{
			// The user's ball starts as the AI's suggestion for it.
			openedAfterBall = lastBall;
			BowlingAI.bAI.GenerateNextBall();
			bowlingControlsHideByAlpha.show(0.1f);
		}
	}

	/// <summary>
	/// Shows the given ball on the controls.
	/// </summary>
	public void setBowlingUITo(Vector3 bouncePosition, float speed, float spinSwing)
	{
		this.bouncePosition = bouncePosition;
		this.speed = speed;
		this.spinSwing = spinSwing;
		BowlingAI ai = BowlingAI.bAI;
		speedSlider.SetValueWithoutNotify(Mathf.InverseLerp(ai.slowestBallSpeed, ai.fastestBallSpeed, speed));
		PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;
		spinSwingSlider.SetValueWithoutNotify(Mathf.InverseLerp(ability.minTurn * 5f, ability.maxTurn * 5f, spinSwing));
		speedText.text = Mathf.RoundToInt(speed * 3.6f) + " km/h";
	}

	/// <summary>
	/// The user pitches the ball at a point on the pitch.
	/// </summary>
	public void setBouncePosition(float x, float z)
	{
		bouncePosition = new Vector3(x, 0f, z);
		BounceAt.bt.transform.position = bouncePosition;
		TutorialManager.instance.hidePitchUIInstructions();
	}

	/// <summary>
	/// The speed control, from the bowler's slowest (0) to his fastest (1). Bowling at or over
	/// his fastest is a no-ball.
	/// </summary>
	public void onSpeedChanged(float value)
	{
		BowlingAI ai = BowlingAI.bAI;
		ai.ballSpeed = Mathf.Lerp(ai.slowestBallSpeed, ai.fastestBallSpeed, value);
		speed = ai.ballSpeed;
		speedText.text = Mathf.RoundToInt(speed * 3.6f) + " km/h";
		TutorialManager.instance.hideSpeedSelectionInfo();
	}

	/// <summary>
	/// The swing or spin control, across the bowler's range of turn (0 to 1).
	/// </summary>
	public void onSpinSwingChanged(float value)
	{
		PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;
		BowlingAI.bAI.spinSwingValue = Mathf.Lerp(ability.minTurn * 5f, ability.maxTurn * 5f, value);
		spinSwing = BowlingAI.bAI.spinSwingValue;
		TutorialManager.instance.hideSpinSwingSelectionInfo();
	}

	/// <summary>
	/// The user bowls the ball as chosen: the bowler starts his run-up.
	/// </summary>
	public void bowlBtn()
	{
		Innings innings = Match.mmd.currentInnings;
		if (innings.inningStates == InningStates.bowlerWaiting && !innings.isAIBowling)
		{
			innings.ChangeState(InningStates.bowlerRuning, this);
		}
	}

	public void leftSideBtn()
	{
		BowlerManager.bm.changeBowlingSide((int)BowlingSide.Left);
		TutorialManager.instance.hideSideSelection();
	}

	public void rightSideBtn()
	{
		BowlerManager.bm.changeBowlingSide((int)BowlingSide.Right);
		TutorialManager.instance.hideSideSelection();
	}
}
