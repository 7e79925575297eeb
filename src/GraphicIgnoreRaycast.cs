/*
 * Rejects every raycast location, so UI raycasts never hit this object's graphics.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicIgnoreRaycast :MonoBehaviour, ICanvasRaycastFilter {
		#region ICanvasRaycastFilter implementation

		public bool IsRaycastLocationValid (Vector2 screenPoint, Camera eventCamera)
		{
				return false;
		}

		#endregion
	
}
