using UnityEngine;

/// <summary>
/// How the keeper (or the bowler at his end) takes a throw and breaks the stumps: the animator
/// state and trigger, the normalized times at which the bails go and play moves on, the distances
/// from the stumps at which the older receiving code acts, the lead time of the receive, and where
/// the ball sits against the receiving hand.
/// </summary>
public class WK_StumpingAction
{
	public string actionName;
	public string stateNameInAimator;
	public int animationTrigger;
	public float stumpingTime;
	public float timeToChangeStateAfterStumping;
	public float triggerAnimationLT;
	public float startCatchingCodeDiff;
	public float startStumpingAnimationDiff;
	public float makeBallChildDiff;
	public Vector3 deltaRootPosToHand;

	public static WK_StumpingAction catchToStump = new WK_StumpingAction("CatchToStump", "WicketKeeper Machine.WKCatchToStump", AnHash.WK_StumpTrigger, 0.5f, 0.9f, 0.3f, 8f, 3f, 0.5f, Vector3.zero);

	public static WK_StumpingAction cachedStumpingAction = catchToStump;

	private WK_StumpingAction(string actionName, string stateNameInAimator, int animationTrigger, float stumpingTime, float timeToChangeStateAfterStumping, float triggerAnimationLT, float startCatchingCodeDiff, float startStumpingAnimationDiff, float makeBallChildDiff, Vector3 deltaRootPosToHand)
	{
		this.actionName = actionName;
		this.stateNameInAimator = stateNameInAimator;
		this.animationTrigger = animationTrigger;
		this.stumpingTime = stumpingTime;
		this.timeToChangeStateAfterStumping = timeToChangeStateAfterStumping;
		this.triggerAnimationLT = triggerAnimationLT;
		this.startCatchingCodeDiff = startCatchingCodeDiff;
		this.startStumpingAnimationDiff = startStumpingAnimationDiff;
		this.makeBallChildDiff = makeBallChildDiff;
		this.deltaRootPosToHand = deltaRootPosToHand;
	}
}
