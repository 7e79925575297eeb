/*
 * Exposes the last awakened instance statically and reports whether its object is active in the
 * hierarchy.
 */
using UnityEngine;

public class BallUI3d : MonoBehaviour {

	public static BallUI3d ball;
    public bool deactivatedFromPause;
    public bool deactivatedFromFieldView;

    public void Awake()
    {
        BallUI3d.ball = this;
    }

    public bool isVisible()
	{
		return gameObject.activeInHierarchy;
	}
}
