using BeltarixUnityWrapper;

/// <summary>
/// Receives the SDK's api init answer for ZZNSDK.
/// </summary>
public class InitApiObserver : IApiInitObserver
{
    public void onApiInit(bool success, string message)
    {
        ZZNSDK.instance.onApiInit(success, message);
    }
}
