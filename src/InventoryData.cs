/*
 * Keeps counts of eleven shot, delivery and boost items on one instance that survives scene loads.
 * setInventory writes the counts to PlayerPrefs, and getInventory reads them back.
 */
using UnityEngine;

public class InventoryData : MonoBehaviour {

	public int helicopters;
	public int reverses;
	public int scoops;
	public int upper_Cuts;
	public int yorkers;
	public int reverse_Swings;
	public int carrom_Bowls;
	public int doosras;
	public int googlys;
	public int flippers;
	public int twoX_Speed_Boost;
	public static InventoryData instance;
	// Use this for initialization
	public void Awake () {
		// The first instance becomes the shared one and persists. Any later copy destroys its
		// whole GameObject at once, so only one instance remains.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (instance != this) {
			DestroyImmediate (gameObject);
		}
	}

	public void setInventory() {
		// Each key must match the one read in getInventory. "helicopter" and "Flippers" differ
		// from their field names.
		PlayerPrefs.SetInt ("helicopter", helicopters);
		PlayerPrefs.SetInt ("reverses", reverses);
		PlayerPrefs.SetInt ("scoops", scoops);
		PlayerPrefs.SetInt ("upper_Cuts", upper_Cuts);
		PlayerPrefs.SetInt ("yorkers", yorkers);
		PlayerPrefs.SetInt ("reverse_Swings", reverse_Swings);
		PlayerPrefs.SetInt ("carrom_Bowls", carrom_Bowls);
		PlayerPrefs.SetInt ("doosras", doosras);
		PlayerPrefs.SetInt ("googlys", googlys);
		PlayerPrefs.SetInt ("Flippers", flippers);
		PlayerPrefs.SetInt ("twoX_Speed_Boost", twoX_Speed_Boost);
	}

	public void getInventory() {
		// A missing key falls back to 3, so with no saved values every item starts at three.
		helicopters = PlayerPrefs.GetInt ("helicopter", 3);
		reverses = PlayerPrefs.GetInt ("reverses", 3);
		scoops = PlayerPrefs.GetInt ("scoops", 3);
		upper_Cuts = PlayerPrefs.GetInt ("upper_Cuts", 3);
		yorkers = PlayerPrefs.GetInt ("yorkers", 3);
		reverse_Swings = PlayerPrefs.GetInt ("reverse_Swings", 3);
		carrom_Bowls = PlayerPrefs.GetInt ("carrom_Bowls", 3);
		doosras = PlayerPrefs.GetInt ("doosras", 3);
		googlys = PlayerPrefs.GetInt ("googlys", 3);
		flippers = PlayerPrefs.GetInt ("Flippers", 3);
		twoX_Speed_Boost = PlayerPrefs.GetInt ("twoX_Speed_Boost", 3);
	}
}
