using System;
using System.IO;
using System.Linq;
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

    // Unrelated unset references no longer share one object, and a field the game sets at run time stays empty.
    [Fact]
    public void UnsetReferencesGetObjectsOfTheirOwnAndRunTimeFieldsStayEmpty()
    {
        BootToMenu();
        Assert.Null(Engine.AllComponents(typeof(ECLCampaignScreen)).Cast<ECLCampaignScreen>().Single().activeInfo);
        var custom = Engine.AllComponents(typeof(CustomTourSeriesSettings)).Cast<CustomTourSeriesSettings>().Single();
        Assert.NotSame(custom.odiLayout, custom.t20Layout);
        Engine.LoadScene("GameSceneG");
        var crowd = UnityEngine.Object.FindObjectOfType<CrowdSoundModulator>();
        var sounds = new[] { crowd.bgSound, crowd.foreGroundSound, crowd.chirp, CommentryAudio.ca.GetComponent<AudioSource>() };
        Assert.Equal(4, sounds.Distinct().Count());
    }

    // Async code resumes in a frame; its exception is logged and the session goes on.
    [Fact]
    public void AnExceptionInAsyncCodeIsLoggedAndTheSessionGoesOn()
    {
        BootToMenu();
        Debug.Errors.Clear();
        string output = Run("call CashLeagueContestHandler.LeaderboardApi", "frames 2", "show Application.loadedLevelName");
        Assert.Contains(Debug.Errors, e => e.Contains("NullReferenceException") && e.Contains("LeaderboardApi"));
        Assert.Contains("Application.loadedLevelName = MainMenu", output);
    }

    // The share sheet takes the focus and gives it back, so a second share runs too; quitting pauses the game.
    [Fact]
    public void FocusReturnsAfterAShareAndQuitPausesTheGame()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        Run("frames 2", "call NativeScreenshotShare.ShareScreenshot s m shot1.png", "frames 60",
            "call NativeScreenshotShare.ShareScreenshot s m shot2.png", "frames 60");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "shot2.png")));

        Engine.Reset();
        BootStatics.Reset();
        Console.SetIn(new StringReader("frames 5\nquit\n"));
        Host.Program.Main(new string[0]);
        Assert.True(PlayerPrefs.HasKey("sysTimeString"));
    }
}
