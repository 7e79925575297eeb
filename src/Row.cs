using UnityEngine;

/// <summary>
/// Base type held by Table; adds no members.
/// </summary>
public class Row : MonoBehaviour {

	//로우는 한줄의 표를 말한다.
}
