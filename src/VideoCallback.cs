using System.Collections.Generic;
using BeltarixUnityWrapper;

/// <summary>
/// Receives the mediation's video events for ZZNSDK; a video played to its end and its closing also reach Adscalls, which
/// pays a rewarded video and runs the caller's callback.
/// </summary>
public class VideoCallback : IVideoObserver
{
    public void onShowVideo(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onShowVideo(dic);
    }

    public void onVideoFinished(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onVideoFinished(dic);
        Adscalls.instance.onVideoFinished();
    }

    public void onVideoClosed(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onVideoClosed(dic);
        Adscalls.instance.onAdClosed();
    }

    public void onVideoErrorReceived(Dictionary<string, string> dic)
    {
        ZZNSDK.instance.onVideoErrorReceived(dic);
        Adscalls.instance.onAdFailed();
    }
}
