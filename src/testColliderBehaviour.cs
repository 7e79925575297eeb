using UnityEngine;

public class testColliderBehaviour : MonoBehaviour
{
	public GameObject go;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Only the last assignments survive each step: go ends at x = 10 and this object at x = -10.
	/// </summary>
	void FixedUpdate()
	{
		go.transform.position = new Vector3(0.518f,0,0);
		transform.position = new Vector3(0,0,0);
		go.transform.position = new Vector3(10,0,0);
		transform.position = new Vector3(-10,0,0);
	}
}
