using UnityEngine;

/// <summary>
/// The cash league's loading overlay, shown while a cash league request started from a tap runs.
/// </summary>
public class ECLLoadingScreen : MonoBehaviour
{
    public static ECLLoadingScreen instance;
    public GameObject loadingPanel;

    void Awake()
    {
        instance = this;
        loadingPanel.SetActive(false);
    }

    public static bool IsVisible()
    {
        return instance != null && instance.loadingPanel.activeSelf;
    }

    public void Show()
    {
        loadingPanel.SetActive(true);
    }

    public void Hide()
    {
        loadingPanel.SetActive(false);
    }
}
