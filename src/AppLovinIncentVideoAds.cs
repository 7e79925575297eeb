/*
 * Keeps its object across scene loads and reacts to AppLovin event strings; only the
 * reward-approved event does anything, granting coins.
 */
using UnityEngine;
using System;

public class AppLovinIncentVideoAds : MonoBehaviour {
		#region Unity Methods

		void Start ()
		{
				DontDestroyOnLoad (gameObject);
		}
		#endregion

	#region Event Handlers
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	private void onAppLovinEventReceived(string ev)
	{

			if ( ev.Contains("REWARDAPPROVEDINFO") ) 
			{
					// The event is split on '|'; reward[1] must parse as a double or Parse throws,
					// and the grant is a fixed 50 coins.
					char[] delimiterChars = {'|'};
					string[] reward = ev.Split(delimiterChars);
					double checkIfItsMessy = double.Parse(reward[1]);
					string currency = reward[2];
					CoinManagement.instance.addCoins (50);
			}
			else if ( ev.Contains("LOADEDREWARDED") )
			{
			}
			else if ( ev.Contains("LOADREWARDEDFAILED") )
			{
			}
			else if ( ev.Contains("HIDDENREWARDED") )
			{
			}
	}
	#endregion

}
