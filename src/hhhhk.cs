using UnityEngine;

/// <summary>
/// Both methods are empty, so attaching it has no effect.
/// </summary>
public class hhhhk : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
