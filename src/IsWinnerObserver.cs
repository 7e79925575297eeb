using BeltarixUnityWrapper;

/// <summary>
/// Receives a winner check's answer for ZZNSDK.
/// </summary>
public class IsWinnerObserver : IWinnerObserver
{
    public void onWinnerDeclared(bool isWinner)
    {
        ZZNSDK.instance.onWinnerDeclared(isWinner);
    }
}
