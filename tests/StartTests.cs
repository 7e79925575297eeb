using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheFirstSceneStartsAndAnswersCommands()
    {
        Engine.LoadScene(Engine.BuildScenes[0]);
        string output = Run("frames 5", "show Time.frameCount", "show SfxClips.sp", "call SfxClips.PlayNothing", "quit");
        Assert.Equal("splashCricket", Application.loadedLevelName);
        Assert.Contains("Time.frameCount = 5", output);
        Assert.Contains("SfxClips.sp = SfxClips (SfxClips)", output);
        Assert.Contains("error: ArgumentException: no method SfxClips.PlayNothing", output);
    }
}
