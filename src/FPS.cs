using UnityEngine;

public class FPS : MonoBehaviour {

	public GUIText t;

	// Update is called once per frame
	void Update () {
		// Uses only the last frame, so the value jumps. A deltaTime of 0.02 shows 50.
		t.text = Mathf.RoundToInt(1f / Time.deltaTime).ToString();
	}
}
