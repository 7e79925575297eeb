/*
 * Loads scene index 0 when AllPlayerData.apd is null as this object wakes.
 */
using UnityEngine;

public class LoadSplashIfNeeded : MonoBehaviour {

        void Awake () {
            if (AllPlayerData.apd == null)
            {
                print("ALL PLAYER DATA IS NULL , Laod splash ");
                Application.LoadLevel(0);
            }
        }
}
