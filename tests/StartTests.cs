using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheFirstSceneStartsAndAnswersCommands()
    {
        BootStatics.Reset();
        Engine.LoadScene(Engine.BuildScenes[0]);
        string output = Run("frames 5", "show Time.frameCount", "show SfxClips.sp", "call SfxClips.PlayNothing", "frames 60",
            "show Application.loadedLevelName", "quit");
        Assert.Contains("Time.frameCount = 5", output);
        Assert.Contains("SfxClips.sp = SfxClips (SfxClips)", output);
        Assert.Contains("error: ArgumentException: no method SfxClips.PlayNothing", output);
        Assert.Contains("Application.loadedLevelName = MainMenu", output);
    }
}
