/*
 * Serializable snapshot of one tournament match's UI references and state, filled from a
 * TournamentMatch through setData.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TournamentMatchData {

	public Image userTeamImage;
	public Image matchTeamImage;
	public Text userTeamText;
	public Text matchTeamText;
	public Text groupName;
	public Text winningTeamText;
	public bool isUserMatch;
	/// <summary>
	/// Within this class, only setData writes this field, taking it from the source match's index
	/// field.
	/// </summary>
	public int matchIndex;
	public bool isMatchUnlocked;
	public bool isMatchActive;
	public bool isMatchCompleted;
	public string momPLayerName;
	public int momPoints;
	/// <summary>
	/// Copies each field across one to one; the Image and Text fields are object references, so
	/// both objects end up sharing the same UI components.
	/// </summary>
	public void setData(TournamentMatch matchData)
	{
		userTeamImage = matchData.userTeamImage;
		userTeamText = matchData.userTeamText;
		matchTeamImage = matchData.matchTeamImage;
		matchTeamText = matchData.matchTeamText;
		groupName = matchData.groupName;
		winningTeamText = matchData.winningTeamText;
		isUserMatch = matchData.isUserMatch;
		isMatchUnlocked = matchData.isMatchUnlocked;
		isMatchActive = matchData.isMatchActive;
		isMatchCompleted = matchData.isMatchCompleted;
		matchIndex = matchData.index;
		momPLayerName = matchData.momPLayerName;
		momPoints = matchData.momPoints;
	}
}
