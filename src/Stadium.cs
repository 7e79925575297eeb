using UnityEngine;

/// <summary>
/// The ground of the match scene: the conditions it is played in (the pitch's spin and swing
/// factors) and the walls at the boundary that stop the ball.
/// </summary>
public class Stadium : MonoBehaviour
{
	public static Stadium instance;

	public StadiumConditions conditions;

	public GameObject[] walls = new GameObject[0];

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The pitch chosen for the match.
		if (conditions == null || conditions.pitchType == null)
		{
			conditions = new StadiumConditions(Match.mmd.stadiumPitchCondition);
		}
	}

	/// <summary>
	/// Puts every boundary wall back up before a delivery.
	/// </summary>
	public void resetWalls()
	{
		for (int i = 0; i < walls.Length; i++)
		{
			walls[i].SetActive(true);
		}
	}
}
