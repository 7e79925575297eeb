/*
 * Holds references to one team's flag Image and name Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageTableTeamData : MonoBehaviour {

	public Image TeamFlag;
	public Text teamName;
}
