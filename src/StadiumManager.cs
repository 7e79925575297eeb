using UnityEngine;

[System.Serializable]
public class StadiumConditions
{
	public PitchType pitchType;
	public MatchTime matchTime;
	public StadiumName stadiumName;


	/// <summary>
	/// Only pitchType is set; matchTime and stadiumName keep their enum defaults.
	/// </summary>
	public StadiumConditions(PitchType pitchType)
	{
		this.pitchType=pitchType;
	}
}

public class StadiumManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
