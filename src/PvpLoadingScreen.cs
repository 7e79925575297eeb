using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The loading overlay shown while a PvP or cash league request is in flight.
/// </summary>
public class PvpLoadingScreen : MonoBehaviour
{
    public static PvpLoadingScreen instance;
    public GameObject loadingPanel;

    private void Awake()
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

    /// <summary>
    /// Shows the overlay for the given seconds, then hides it and runs then.
    /// </summary>
    public void Show(float seconds, UnityAction then)
    {
        Show();
        StartCoroutine(HideAfter(seconds, then));
    }

    IEnumerator HideAfter(float seconds, UnityAction then)
    {
        yield return new WaitForSeconds(seconds);
        Hide();
        if (then != null)
            then();
    }

    public void Hide()
    {
        loadingPanel.SetActive(false);
    }
}
