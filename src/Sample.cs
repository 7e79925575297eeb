/*
 * Two public methods, each forwarding directly to one FM.RateBox call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sample : MonoBehaviour
{
    public void IncreaseEvent()
    {
        FM.RateBox.IncreaseEventCount();
    }

    public void ShowRatePopup()
    {
        FM.RateBox.Show();
    }
}
