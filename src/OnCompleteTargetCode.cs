using UnityEngine;
using DG.Tweening;

public class OnCompleteTargetCode : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public void CloseToBatsman() {
	}
}
