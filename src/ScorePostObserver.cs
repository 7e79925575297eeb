using BeltarixUnityWrapper;

/// <summary>
/// Receives the campaign server's reply; ZZNSDK takes nothing from it, so it is logged.
/// </summary>
public class ScorePostObserver : IResponseObserver
{
    public void onResponse(string response)
    {
        MyDebug._aLog("ScorePostObserver :: ", response);
    }
}
