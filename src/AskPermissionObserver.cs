using BeltarixUnityWrapper;

/// <summary>
/// Receives the answer to a permission request for ZZNSDK.
/// </summary>
public class AskPermissionObserver : IPermissionObserver
{
    public void onAskPermission(bool success)
    {
        ZZNSDK.instance.onAskPermission(success);
    }
}
