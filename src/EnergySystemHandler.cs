using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the player's PvP energy: the server's energy state, the time of the next refill, and the
/// calls that refresh it (a refill when its time has come, or one energy for a watched video).
/// </summary>
public class EnergySystemHandler : MonoBehaviour
{
    public static EnergySystemHandler instance;
    public EnergySystem energySystem = new EnergySystem();
    /// <summary>
    /// When the next refill is due, in milliseconds since 1970 (UTC), as the server counts.
    /// </summary>
    public long localNextRefillAt;
    public Text energyText;

    private void Awake()
    {
        instance = this;
    }

    public long getCurrentTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public void SetEnergy(EnergySystem energy)
    {
        if (energy == null)
            return;
        energySystem = energy;
        localNextRefillAt = energy.nextRefillAt;
        if (energyText != null)
            energyText.text = energy.availableEnergy.ToString();
    }

    /// <summary>
    /// Asks the server for the energy state (it refills when the refill time has passed).
    /// </summary>
    public void checkInternet()
    {
        NoInternetHandler.NoInternetHandlerChoice(UpdateEnergyApi, checkInternet, () => { }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", false, false);
    }

    void UpdateEnergyApi()
    {
        UpdateEnergy(false);
    }

    void UpdateEnergy(bool isRewarded)
    {
        if (PvPManager.instance.selfProfile == null)
            return;
        StartCoroutine(PvPApisHandler.instance.updateEnergy(isRewarded, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, energy =>
        {
            if (energy != null)
            {
                SetEnergy(energy);
                if (PvPManager.instance.gameData != null)
                    PvPManager.instance.gameData.metadata.energySystem = energy;
            }
        }, error =>
        {
            if (error.isError)
                MyDebug._logError("Energy update failed: " + error.errorMsg);
        }));
    }
}
