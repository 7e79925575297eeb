/*
 * Holds the strafe buttons and the direction value, moveToInt, that BatsmanInputProcessor.staffing
 * reads each frame. A left or right press inside the ±0.75 x bounds sets the direction and starts
 * staffing in the LateUpdate segment, unless a strafe is already running. Presses always notify
 * the tutorial, even when blocked by the bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class BatsmanMoveControlPannel : MonoBehaviour
{
	public static BatsmanMoveControlPannel bmc;

	public Image strafeLeft, strafeRight;
	public int moveToInt;

	void Awake()
	{
		bmc = this;
	}

	void Start()
	{
		hideStrafeControls ();
	}

	public void LeftBtn()
	{
		if(BattingManager.bm.actual.position.x > -0.75f)
		{
			// Resetting to 0 and incrementing always yields 1, whatever the previous direction;
			// RightBtn yields -1.
			moveToInt = 0;
			moveToInt++;
			// During a running strafe only the direction changes, and the running coroutine reads
			// the new value on later frames.
			if(!BatsmanInputProcessor.bip.isStaffing)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetFloat (AnHash.BT_StaffingFloat, 1f);
				Timing.RunCoroutine (BatsmanInputProcessor.bip.staffing(), Segment.LateUpdate);
			}
		}

		TutorialManager.instance.strafeButtonPressed ();
	}

	public void RightBtn()
	{
		if(BattingManager.bm.actual.position.x < 0.75f)
		{
			moveToInt = 0;
			moveToInt--;
			if(!BatsmanInputProcessor.bip.isStaffing)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetFloat (AnHash.BT_StaffingFloat, 0f);
				Timing.RunCoroutine (BatsmanInputProcessor.bip.staffing(), Segment.LateUpdate);
			}
		}

		TutorialManager.instance.strafeButtonPressed ();
	}

	public void hideStrafeControls()
	{
		GameManager.gm.set_Transparency_Raycasttarget(strafeLeft, 0, false);
		GameManager.gm.set_Transparency_Raycasttarget(strafeRight, 0, false);
		TutorialManager.instance.hideBatsmanStrafeInfo2 ();
        TutorialManager.instance.hideBatsmanStrafeInfo1 ();
		TutorialManager.instance.hideBattingRadarHUDInstructions1 ();
        TutorialManager.instance.hideBattingRadarHUDInstructions2 ();
        TutorialManager.instance.hidePlay3Balls();
    }

	public void showStrafeControls()
	{
		// The advanced and defence/loft control schemes never show strafe buttons.
		if (Prefences.p.hasAdvanceBattingControls() || Prefences.p.hasDefenseLoftButtonBattingControls()) {
			return;
		}

		if (TutorialManager.IsFTUEActive == false)
		{
			GameManager.gm.set_Transparency_Raycasttarget(strafeLeft, 255, true);
			GameManager.gm.set_Transparency_Raycasttarget(strafeRight, 255, true);
		}
        Over over = Match.mmd.currentInnings.overManager.currentOver;
        // In the tutorial's first over, after two balls, the play-three-balls prompt is shown.
        if (over.overNo == 1 && TutorialManager.IsFTUEActive) {
            if (over.balls.Count == 2) {
                TutorialManager.instance.showPlay3Balls();
            }

            InGameIAPElements.instance.showBattingPanel = false;
        }
	}
}
