using UnityEngine;

public class TestSceneSwitching : MonoBehaviour {

	public string[] allScenes;
	public int i;

	void Awake() {
		// Survives scene loads, so the button stays and i keeps counting.
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () 
	{
		i = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if(GUI.Button( new Rect(0,0,Screen.width/4,Screen.width/10), "GoTo Next"))
		{
			// Wraps to 0 after the last entry. With 3 scenes, presses load 1, 2, 0. An empty array
			// fails on the index.
			i++;
			if(i>=allScenes.Length)
				i=0;
			Application.LoadLevel(allScenes[i]);
		}
		
	}
}
