using UnityEngine;

public class AnchorSpriteToDownRight : MonoBehaviour {
		public Camera cam;
		// Use this for initialization
		void Start () {
				
		}
	
		// Update is called once per frame
		void Update () {
				// Viewport (1,0) is the bottom-right corner. Using the current z-distance to the
				// camera keeps the depth fixed while it follows resizes and camera moves.
				transform.position = cam.ViewportToWorldPoint(new Vector3(1,0,Mathf.Abs (transform.position.z - cam.transform.position.z)));
		}
}
