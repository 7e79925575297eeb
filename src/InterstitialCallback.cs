/*
 * Passes each interstitial event's data unchanged to ZZNSDK's method of the same name, and then
 * also tells Adscalls when an ad closes or fails.
 */
using System.Collections.Generic;
using BeltarixUnityWrapper;

/// <summary>
/// Receives the mediation's interstitial events for ZZNSDK; the closing also reaches Adscalls.
/// </summary>
public class InterstitialCallback : IInterstitialObserver
{
    public void onShowAd(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onShowAd(dic);
    }

    public void onAdOpened(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onAdOpened(dic);
    }

    public void onAdClosed(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onAdClosed(dic);
        Adscalls.instance.onInterstitialClosed();
    }

    public void onAdErrorReceived(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onAdErrorReceived(dic);
        // Adscalls hears of the failure only after ZZNSDK has handled the same data.
        Adscalls.instance.onAdFailed();
    }
}
