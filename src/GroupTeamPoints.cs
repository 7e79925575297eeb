/*
 * Wraps a serializable list of team standing rows, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GroupTeamPoints{
	
	public List<TeamPointData> tempTeamPoints = new List<TeamPointData>();
}
