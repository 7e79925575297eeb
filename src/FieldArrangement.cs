using UnityEngine;

/// <summary>
/// A named field setting: its places are the FieldPosition children, in order.
/// </summary>
public class FieldArrangement : MonoBehaviour
{
	public string arrangementName;

	[SerializeField]
	private FieldPosition[] positions;

	public FieldPosition[] fieldPositions
	{
		get
		{
			if (positions == null || positions.Length == 0)
				positions = GetComponentsInChildren<FieldPosition>(true);
			return positions;
		}
		set { positions = value; }
	}
}
