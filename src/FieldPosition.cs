using UnityEngine;

/// <summary>
/// One fielding place of an arrangement (a child of its FieldArrangement). Places are stored for a
/// right-handed batsman; Player mirrors x for a left-hander.
/// </summary>
public class FieldPosition : MonoBehaviour
{
	public string positionName;

	/// <summary>
	/// The fielder given this place by FieldManager.assignFielderPositions.
	/// </summary>
	[System.NonSerialized]
	public Player player;

	public Vector3 position
	{
		get { return transform.position; }
	}
}
