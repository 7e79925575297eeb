/*
 * Shows either the Google Play sign-in button or the sign-out button to match the current login
 * state, and hides all four buttons outside the MainMenu scene. The sign-in and sign-out handlers
 * call PlayServicesScript and then refresh straight away.
 */
using UnityEngine;

public class PlayServicesPanel : MonoBehaviour {
	public GameObject signInGo;
	public GameObject signOutGo;
	public GameObject leaderBoardBtn;
	public GameObject achivementsBtn;

	public static PlayServicesPanel instance;

	void Awake(){
		instance = this;
	}

	void Start () {
		refreshUI ();
	}

	public void refreshUI(){




		// In any scene other than MainMenu, every button is hidden and the login state is not
		// queried.
		if (Application.loadedLevelName != "MainMenu") {
			signInGo.SetActive (false);
			signOutGo.SetActive (false);
			leaderBoardBtn.SetActive (false);
			achivementsBtn.SetActive (false);
			return;
		}

		Debug.Log ("PlayServicesScript.instance.IsGooglePlayLoggedIn()" + PlayServicesScript.instance.IsGooglePlayLoggedIn ());

		// Only the sign-in and sign-out objects change here. The leaderboard and achievement
		// buttons are left as they are.
		if (PlayServicesScript.instance.IsGooglePlayLoggedIn ()) {
			signInGo.SetActive (false);
			signOutGo.SetActive (true);
		} else {
			signInGo.SetActive (true);
			signOutGo.SetActive (false);
		}
	}

	public void signInBtn(){
		Debug.Log ("signInBtn");
		SfxPlayer.sp.playSound ( SfxClips.sp.btnPress );
		PlayServicesScript.instance.SignIn ();
		// The refresh shows whatever IsGooglePlayLoggedIn returns right after SignIn is called.
		refreshUI ();
	}

	public void leaderboardBtn(){
		Debug.Log ("leaderboardBtn");
		SfxPlayer.sp.playSound ( SfxClips.sp.btnPress );
	}

	public void achievementBtn(){
		Debug.Log ("achievementBtn");
		SfxPlayer.sp.playSound ( SfxClips.sp.btnPress );
	}

	public void logOutBtn(){
		Debug.Log ("logOutBtn");
		SfxPlayer.sp.playSound ( SfxClips.sp.btnPress );
		PlayServicesScript.instance.SignOut ();
		refreshUI ();
	}
}
