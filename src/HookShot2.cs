/*
 * Runs a hook variant that is picked by number. Scoring and blend positions work as in the other
 * shots, with x mirrored for left-handers, but hitball writes shotNumber into the animator's
 * hitShotNumber integer and passes the shared hitShot hash to SetShotTrigger.
 * setAnimationParameter stores the current batsman's animator in an, while hitball sets the speed
 * of whatever animator it is given. Precompilation reaches across types, touching
 * CoverDriveOuter's methods and two ShotBase methods.
 */
using UnityEngine;

public class HookShot2 : ShotBase
{
	/// <summary>
	/// Animation time to the climax at playback speed 1; it is the numerator of the speed ratio in
	/// hitball.
	/// </summary>
	public float timeRequiredToReachShotClimax;
	public float deltaPositionFromFinalPosition;
	public Transform onCoverDriveOuterAnimPerfectBatPosition;
	public Transform offCoverDriveOuterAnimPerfectBatPosition;
	public Transform hitBallAtPosition;
	private Vector3 parameter;
	public Animator an;
	private Vector3 finalPositionPercentage;
	private Transform currentBallPosition;
	void Awake()
	{
		if(SwitchingCoroutine.instance.IsPreCompiling)
			Precompilation();
	}
	void Precompilation()
	{
		try{
			// Requests function pointers for the public instance methods declared on
			// CoverDriveOuter.
			System.Reflection.MethodInfo[] _methods = typeof(CoverDriveOuter).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | 
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy );	
			foreach(var _method in _methods)
			{ 
				var _methodPointer = _method.MethodHandle.GetFunctionPointer();
			}
			// Looks up two ShotBase methods by name; if either is not declared public on ShotBase,
			// GetMethod returns null, reading MethodHandle throws, and the catch below swallows
			// the exception.
			System.Reflection.MethodInfo _busyWaitMethod = typeof(ShotBase).GetMethod("rehreshWontHitFinally",  System.Reflection.BindingFlags.DeclaredOnly | 
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy );
			var mp = _busyWaitMethod.MethodHandle.GetFunctionPointer();
			_busyWaitMethod = typeof(ShotBase).GetMethod("SetShotTrigger",  System.Reflection.BindingFlags.DeclaredOnly | 
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy );
			mp = _busyWaitMethod.MethodHandle.GetFunctionPointer();
		}catch(System.Exception e){
		}
	}



	public override float canHitBallScore (BallChar bc, Vector3 direction)
	{
		rehreshWontHitFinally();
		Vector3 convertedToRightBatsman = direction;

		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			convertedToRightBatsman.x = -convertedToRightBatsman.x;
		}

		// Result lies in -1 to 1; a zero direction normalizes to a zero vector and scores 0.
		return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized);

	}

	public override void setAnimationParameter()
	{
		Vector3 calcHitAt = hitBallAtPosition.position;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			// Mirrors about the batsman's x so a left-hander's hit point is compared with
			// right-handed reference positions.
			calcHitAt -= BattingManager.bm.actual.position;
			calcHitAt.x = -calcHitAt.x;
			calcHitAt += BattingManager.bm.actual.position;
		}
		parameter = VectorMath.divideValues(calcHitAt - onCoverDriveOuterAnimPerfectBatPosition.position, offCoverDriveOuterAnimPerfectBatPosition.position - onCoverDriveOuterAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Example: final z 10, delta 0.5, ball z 1.5 and speed 20 give (10 - 0.5 - 1.5) / 20 = 0.4
		// seconds.
		float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

		animationSpeedRequiredToHit = timeRequiredToReachShotClimax / secondsRequired;
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);
		Vector3 batsmanPosition = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;
		BallDeliverer.bd.ballPositionAtZ(batsmanPosition.z);
		// Set before the trigger so the integer is already in place when hitShot fires.
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 convertedToRightBatsman = direction;

		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			convertedToRightBatsman.x = -convertedToRightBatsman.x;
		}

		return true;
	}
}
