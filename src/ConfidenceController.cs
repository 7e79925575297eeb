using UnityEngine;

/// <summary>
/// The batsman's confidence in a Test match, from 0 to 1: it starts at startConfidence when he
/// comes in and grows with every ball he faces. The power meter, the loft button and the shots'
/// elevation are capped by it.
/// </summary>
public class ConfidenceController : MonoBehaviour
{
	public static ConfidenceController instance;

	public float confidence;
	public float startConfidence = 0.6f;
	public float gainPerBallFaced = 0.01f;

	void Awake()
	{
		instance = this;
		confidence = startConfidence;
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
			confidence = confidenceAfter(batsman.ballsFaced);
		}
	}

	public float confidenceAfter(int ballsFaced)
	{
		return Mathf.Clamp01(startConfidence + ballsFaced * gainPerBallFaced);
	}
}
