using UnityEngine;

/// <summary>
/// The confidence of the batsman on strike, from 0 to 1 (his Player.currentConfidence). In a Test
/// match the power meter and the shots' elevation are capped by it.
/// </summary>
public class ConfidenceController : MonoBehaviour
{
	public static ConfidenceController instance;

	public float confidence = 1f;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (Match.mmd == null || Match.mmd.currentInnings == null || Match.mmd.currentInnings.battingTeam == null)
		{
			return;
		}
		Player batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
		if (batsman != null)
		{
			confidence = batsman.currentConfidence;
		}
	}
}
