using UnityEngine;

/// <summary>
/// The square-leg umpire: the run-outs and stumpings at the keeper's end are appealed to him.
/// </summary>
public class LegUmpire : MonoBehaviour
{
	public static LegUmpire legUmp;

	public Animator animator;

	private Vector3 positionBeforeMovingOutOfStadium;
	private Quaternion orientationBeforeMovingOutOfStadium;

	void Awake()
	{
		legUmp = this;
	}

	public void moveUmpireOutOfStadium()
	{
		positionBeforeMovingOutOfStadium = transform.position;
		orientationBeforeMovingOutOfStadium = transform.rotation;
		transform.position = new Vector3(1000, 1000, 1000);
	}

	public void returnUmpireToStadium()
	{
		transform.position = positionBeforeMovingOutOfStadium;
		transform.rotation = orientationBeforeMovingOutOfStadium;
	}
}
