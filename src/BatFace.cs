using UnityEngine;

/// <summary>
/// The bat's face. botEdge is the bottom edge of the blade, which must be past the crease for the
/// batsman to be in his ground. The batsman on strike publishes his bat as BatFace.bf.
/// </summary>
public class BatFace : MonoBehaviour
{
	public static BatFace bf;

	public Transform botEdge;

	/// <summary>
	/// Degrees of loft for a shot elevation of 1.
	/// </summary>
	public float degreesPerElevation = 30f;

	/// <summary>
	/// The ball reaches the bat. With no stroke played the bat is out of its way. The stroke played
	/// sends it in the shot's direction (mirrored for a left-hander) at the shot's elevation, with
	/// the shot's force scaled by the power meter (the AI batsman's own power); a stroke that can't
	/// reach the ball only edges it, on to the keeper's side at a little more than half its pace.
	/// </summary>
	public void meetBall(BallInformationHolder ball, Vector3 point)
	{
		ShotBase shot = ShotSelector.ss.maxScoreShot;
		if (!ball.ballchar.isBattingAnimationPlayed || shot == null)
		{
			return;
		}
		Innings innings = Match.mmd.currentInnings;
		Player batsman = innings.battingTeam.currentBatsman;
		Vector3 velocity;
		if (shot.wontHitFinally)
		{
			velocity = Quaternion.AngleAxis(Random.Range(-15f, 15f), Vector3.up) * ball.deliveryVelocity() * 0.6f;
			velocity.y = Mathf.Abs(velocity.y) + 1f;
		}
		else
		{
			Vector3 ground = new Vector3(batsman.info.isRightHanded ? shot.shotSwipeDirection.x : -shot.shotSwipeDirection.x, 0f, shot.shotSwipeDirection.y).normalized;
			PowerMeter pm = PowerMeter.pm;
			float elevation = Match.mmd.gameMode.mode == Mode.TEST ? shot.curentElevation : (pm.powerType.allowsLofted() ? shot.maxElevation : shot.minElevation);
			float power = innings.isAIBatting ? batsman.power : pm.clampPoints[(int)pm.powerType];
			float angle = elevation * degreesPerElevation * Mathf.Deg2Rad;
			velocity = (ground * Mathf.Cos(angle) + Vector3.up * Mathf.Sin(angle)) * (shot.maxForce * power);
		}
		ball.hitByBat(point, velocity, shot.wontHitFinally);
	}
}
