/*
 * Keeps a static reference to itself and shows or hides its child object. Awake hides the child,
 * so it stays hidden until show is called.
 */
using UnityEngine;

public class PlayerRenderTextureMenu : MonoBehaviour {

	public static PlayerRenderTextureMenu prt;

	public GameObject child;

	public Transform idle1;
	public Transform idle2;

	public void Awake(){

		prt = this;
		hide ();
	}

	public void show(){

		child.SetActive (true);
	}

	public void hide(){

		child.SetActive (false);
	}
}
