using UnityEngine;

/// <summary>
/// Keeps the last object assigned to temp and lastSelect, reachable through a static instance.
/// </summary>
public class tempObjectAssignment : MonoBehaviour {

    public GameObject temp;
    public GameObject lastSelect;
    public static tempObjectAssignment instance;

    // Use this for initialization
    void Start()
    {
        // Set in Start rather than Awake, so other scripts' Awake methods still see the previous
        // value or null.
        instance = this;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
