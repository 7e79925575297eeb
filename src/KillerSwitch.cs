/// <summary>
/// Remote switches of the publisher's SDKs. makeNCFunctional hands the start-up over to Neocortex (see ZZNSDK.Start);
/// off until a switch turns it on.
/// </summary>
public static class KillerSwitch
{
    public static bool makeNCFunctional;
}
