/*
 * Shows and hides the store panel, and on hide resets the dashboard's current screen to NONE, but
 * only when the dashboard exists and its object is active.
 */
using UnityEngine;

public class MPStoreScreen : MonoBehaviour {
    public static MPStoreScreen instance;

    public GameObject mpStorePanel;

    private void Awake () {
        instance = this;
    }

    public void show () {
        mpStorePanel.SetActive (true);
    }

    public void hide () {
        mpStorePanel.SetActive (false);
        if (LoadMPDashBoardScreen.instance != null && LoadMPDashBoardScreen.instance.gameObject.activeSelf) {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
    }
}
