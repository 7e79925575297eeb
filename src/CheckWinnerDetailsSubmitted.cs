using BeltarixUnityWrapper;

/// <summary>
/// Receives whether the winner's details were taken, into ZZNSDK.hasDetailsSubmitted.
/// </summary>
public class CheckWinnerDetailsSubmitted : IDetailsSubmittedObserver
{
    public void onDetailsSubmitted(bool submitted)
    {
        ZZNSDK.instance.hasDetailsSubmitted = submitted;
    }
}
