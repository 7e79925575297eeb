/*
 * The static instance is set in Awake. show activates the stats panel and the user stats UI. hide
 * deactivates the panel and, when the dashboard is active, resets its current screen.
 */
using UnityEngine;

public class MPStatsScreen : MonoBehaviour
{
    public static MPStatsScreen instance;
    public GameObject mpStatsPanel;
    void Awake()
    {
        MPStatsScreen.instance = this;
    }

    public void show()
    {
        mpStatsPanel.SetActive(true);
        MPUserStatsUI.instance.show();
    }

    public void hide()
    {
        mpStatsPanel.SetActive(false);
        if(LoadMPDashBoardScreen.instance.gameObject.activeSelf == true)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
    }
}
