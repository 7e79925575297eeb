using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class AdSpot {
	public string name;
	public string adPattern; //NEWs.NEWs.NEWs.OFFERS.ONLY*2

	[NonSerialized]
	public List<string> adPatternArr; //[NEWs,NEWs,NEWs,OFFERS,ONLY,ONLY]

	public AdSpot() {

	}

	public AdSpot(string name, string adPattern) {
		this.name = name;
		this.adPattern = adPattern;
		initialise();
	}

	public void initialise() {
		adPatternArr = new List<string> (5);
		// Splits on '.' so "NEWs.NEWs.OFFERS.ONLY*2" first yields four entries, and the last one
		// is expanded below.
		adPatternArr.AddRange (adPattern.Split ('.'));
		for (int i = 0; i < adPatternArr.Count; i++) {
			if (adPatternArr [i].Contains ("*")) {
				string[] data = adPatternArr [i].Split ('*');			
				// The count after '*' must be an integer, or int.Parse throws. "ONLY*2" is
				// replaced in place by two "ONLY" entries, which keeps the order of the pattern.
				int iterations = int.Parse (data [1]);
				adPatternArr.RemoveAt (i);
				while (iterations > 0) {
					adPatternArr.Insert (i, data [0]);
					iterations--;
				}
			}
		}
	}

	public void resetAdPattern() {
		index = 0;
	}

	public void reduceIndex() {
		index--;
		if (index < 0) {
			index = adPatternArr.Count - 1;
		}
		Mathf.Clamp (index, 0, adPatternArr.Count);
	}

	public bool supports(string str) {
		string outerPattern = getPatternAtActiveIndex ();
		if (TestingManager.isLoggingEnable) {
			Debug.LogFormat ("AD_SYSTEM :: supports() : adspot {0} , gamespot {1}", outerPattern, str);
		}
		// The position always advances before the match is checked, so every call uses up one slot
		// whether it returns true or false. When it passes the last entry it wraps to 0.
		index = (index + 1) >= adPatternArr.Count ? 0 : index + 1;
		switch (outerPattern) {
		case "V":
			if (str == "V" || str == "IV" || str == "VI" || str == "0")
				return true;
			break;
		case "I":
			if (str == "I" || str == "IV" || str == "VI" || str == "0")
				return true;
			break;
		case "VI":
			if (str == "V" || str == "IV" || str == "VI" || str == "0" || str == "I")
				return true;			
			break;
		case "IV":
			if (str == "V" || str == "IV" || str == "VI" || str == "0" || str == "I")
				return true;
			break;
		case "0":
			if (str == "V" || str == "IV" || str == "VI" || str == "I" || str == "0")
				return true;
			break;
		}
		return false;
	}

	/// <summary>
	/// The value is kept in PlayerPrefs under "AdSpot"+name+"index", so it survives restarts. Spots
	/// that share a name also share this position.
	/// </summary>
	public int index {
		get {
			return PlayerPrefs.GetInt ("AdSpot" + name + "index", 0);
		}			
		set {
			PlayerPrefs.SetInt ("AdSpot" + name + "index", value);
		}
	}

	public string getPatternAtActiveIndex() {
		// A stored position can be out of range if the pattern was shortened, so it is reset to 0
		// here.
		if (index >= adPatternArr.Count) {
			index = 0;
		}
		return adPatternArr [index];
	}
}
