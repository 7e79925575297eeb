/*
 * Serializable record of one team's table row, with match tallies, points and net run rate.
 */
using UnityEngine;

[System.Serializable]
public class TeamPointData{

	public int teamRank;
	public Sprite TeamFlag;
	public string teamName;
	public int matchesPlayed;
	public int matchesWon;
	public int matchesLost;
	public int matchesTied;
	public int teamPoints;
	public double netRunRate;
}
