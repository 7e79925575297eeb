using UnityEngine;

/// <summary>
/// The user's own field, set with the nine fielder markers of the field selector. Outside Test
/// matches at most maxFieldersOutsideCircle fielders may stand outside the inner circle; a field
/// that keeps the rule is written into the last (custom) arrangement.
/// </summary>
public class ManualFielding : MonoBehaviour
{
	public static ManualFielding instance;

	public CanvasGroup warningMessage;
	public Color normalMarkerColor = Color.white;
	public Color wrongMarkerColor = Color.red;
	public int maxFieldersOutsideCircle = 5;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Reads the markers back to ground places (the selector's scale, mirrored for a left-hander)
	/// and checks the inner-circle rule. A wrong field shows the warning and marks the fielders
	/// outside the circle; a right one hides it and becomes the custom arrangement.
	/// </summary>
	public bool checkIfFieldArrangementIsCorrect()
	{
		FieldView fv = FieldView.instance;
		FieldArrangement custom = FieldManager.fm.fieldArrangements[FieldManager.fm.fieldArrangements.Length - 1];
		FieldPosition[] places = custom.fieldPositions;
		bool rightHanded = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded;
		float scaleX = fv.fldRadarSize.x / fv.groundSize.x;
		float scaleZ = fv.fldRadarSize.y / fv.groundSize.y;
		float radius = MlAppConfig.config.innerCircleRadiusForFielding;
		int count = Mathf.Min(places.Length, 9);
		Vector3[] ground = new Vector3[count];
		bool[] outside = new bool[count];
		int outsideCount = 0;
		for (int i = 0; i < count; i++)
		{
			Vector3 marker = fv.fldSelectorChildRectTransforms[i].localPosition;
			float x = scaleX != 0f ? marker.x / scaleX : marker.x;
			float z = scaleZ != 0f ? marker.y / scaleZ : marker.y;
			ground[i] = new Vector3(rightHanded ? x : -x, 0f, z);
			outside[i] = ground[i].magnitude > radius;
			if (outside[i])
				outsideCount++;
		}
		bool correct = Match.mmd.gameMode.mode == Mode.TEST || outsideCount <= maxFieldersOutsideCircle;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.UI.Image marker = fv.fldSelectorOrigin.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>();
			if (marker != null)
				marker.color = (!correct && outside[i]) ? wrongMarkerColor : normalMarkerColor;
		}
		warningMessage.alpha = correct ? 0f : 1f;
		if (correct)
		{
			for (int i = 0; i < count; i++)
				places[i].transform.position = ground[i];
		}
		return correct;
	}
}
