/*
 * Singleton panel that shows or hides its own GameObject and, on the privacy button, opens the
 * tandc link from ZZNSDK's first config entry when the campaign data succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
public class PaytmWelcomePanel : MonoBehaviour
{
    public static PaytmWelcomePanel instance;
    void Awake()
    {
        instance = this;
    }

    public void hide()
    {
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public void show()
    {
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void privacyPolicyBtn()
    {
        MyDebug._cashModeLog("privacyPolicyBtn click");
        // Without an SDK instance or available campaigns, the click does nothing.
        if (ZZNSDK.instance != null && ZZNSDK.instance.isCampaignsAvailable())
        {
            if (!ZZNSDK.instance.campaignObjectData.Success)
            {
                MyDebug._cashModeLogError("Match summary UNSuccessfull  ", ZZNSDK.instance.campaignObjectData.Success);
                return;
            }
            // Reads dataConfig[0], so that list must hold at least one entry.
            Application.OpenURL(ZZNSDK.instance.dataConfig[0].tandc);
        }
       
    }
}
