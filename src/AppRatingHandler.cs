/*
 * Keeps one persistent rating helper that shows the rate box once per stored flag and answers the
 * box's interaction events with a thank-you message.
 */
using UnityEngine;

public class AppRatingHandler : MonoBehaviour
{
    public static AppRatingHandler instance;
    public bool isRatingPopupVisible = false;

    /// <summary>
    /// The first instance survives scene loads and clears the stored flag, so each app run starts
    /// with the popup allowed again; any later copy destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
            GameObject.DontDestroyOnLoad(gameObject);
            SetRatingPref(0);
        }
    }

    void Start()
    {
        if (FM.RateBox.instance != null)
        {
            FM.RateBox.instance.OnPopupInteraction += this.OnPopupInteraction;
        }
    }

    /// <summary>
    /// After showing, the flag is set to 1, so later calls only log until the flag is cleared
    /// again.
    /// </summary>
    public void ShowRatePopup()
    {
        if (NeedToShowRatePopup())
        {
           
            FM.RateBox.Show();
            SetRatingPref(1);
        }
        else
        {
            Debug.Log("No need to show rate popup ");
        }
    }

    bool NeedToShowRatePopup()
    {
        if (GetRatingPref() != 0)
        {
            return false;
        }

        return true;
    }
    void SetRatingPref(int val)
    {
        PlayerPrefs.SetInt("showratepopup", val);
    }

    int GetRatingPref()
    {
        return PlayerPrefs.GetInt("showratepopup", 0);
    }

    public void resetAllPrefs()
    {
        SetRatingPref(0);
        if (FM.RateBox.instance != null)
        {
            FM.RateBox.instance.HardResetPrefs();
        }
    }

    /// <summary>
    /// Copies the box's visibility into isRatingPopupVisible; actions other than the two rating
    /// choices show no message.
    /// </summary>
    void  OnPopupInteraction(bool isVisible, RateBoxActions state)
    {
        isRatingPopupVisible = isVisible;
        if (state == RateBoxActions.RATEHIGHSELECTED)
        {
            NotificationMessage.nm.ComeAndShow("Thank you for rating us.");
        }
        else if (state == RateBoxActions.RATELOWSELECTED)
        {
            NotificationMessage.nm.ComeAndShow("Thank you for sharing your feedback.");
        }
    }
    
}
