/*
 * Shows and hides a prize details panel through a static instance set in Awake; the back button
 * only hides it, and the privacy policy button only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeDetailsScreen : MonoBehaviour
{
    public static PrizeDetailsScreen instance;

    [Header("prize details")]
    public Text prizeDetailsText;
    public GameObject prizeDetailsPanel;

    public void Awake()
    {
        instance = this;
    }
    public void show()
    {
        prizeDetailsPanel.SetActive(true);

    }

    public void hide()
    {
        prizeDetailsPanel.SetActive(false);
    }

    public void backButton()
    {
        hide();
    }
    public void privacyPolicyButton()
    {
        Debug.LogError(" privacyPolicyButton()");
    }


    // Update is called once per frame
    void Update()
    {

    }
}
