/*
 * Singleton panel for joining multiplayer tournament rooms: show opens it and requests the room
 * config, and hide closes it and resets the dashboard's current screen when the dashboard is
 * active.
 */
using UnityEngine;

public class MPJoinRoomScreen : MonoBehaviour
{
    public static MPJoinRoomScreen instance;

    public GameObject mpJoinRoomPanel;

    void Awake()
    {
        instance = this;
    }

    public void show()
    {
        // Hiding first resets the dashboard state before reopening.
        if (mpJoinRoomPanel.activeSelf)
        {
            Debug.Log("show called again without hiding, SHOULD NOT BE REACHED usually");
            hide();
        }
        mpJoinRoomPanel.SetActive(true);
        MPTournamentRoomConfig.instance.fetchMPTournamentRoomConfig();
    }

    public void hide()
    {
        mpJoinRoomPanel.SetActive(false);
        if (LoadMPDashBoardScreen.instance.gameObject.activeSelf)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
    }
}
