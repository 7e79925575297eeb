using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, its Random at one seed, with its own saved-data folder, no purchases and the host's scene table.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(0);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        Prime31.GoogleIAB.TestForgetPurchases();
        Host.Scenes.Install();
    }

    public void Dispose() { Engine.Reset(); }

    protected static string Run(params string[] lines)
    {
        var output = new StringWriter();
        var commands = new Host.Commands(output);
        foreach (var line in lines) commands.Run(line);
        return output.ToString();
    }

    // ---------- helpers the test files share ----------

    // Runs frames until the condition holds, at most maxFrames of them.
    protected static void RunUntil(Func<bool> done, int maxFrames)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            Engine.RunFrame();
    }

    // Runs frames until the condition holds (an answer from a server on another thread), or throws after the given seconds.
    protected static void RunUntil(Func<bool> done, string what, double seconds = 30)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("waited for " + what);
            Engine.RunFrame();
            Thread.Sleep(1);
        }
    }

    // ---------- the program's own way into a match ----------

    // Starts the program and runs frames until the player and team data are loaded and the menu is up.
    protected static void BootToMenu()
    {
        BootStatics.Reset();
        Engine.LoadScene("splashCricket");
        RunUntil(() => Engine.ActiveScene == "MainMenu" && AllTeamData.atd != null && AllTeamData.atd.allTeams != null && AllTeamData.atd.allTeams.Length > 1, 6000);
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    // Sets a match up through the menu's screens, as a player who has done the tutorial (or, with tutorial, a new player,
    // whose first match is the tutorial) does, and runs until the match scene is open: a quick match with these overs
    // and mode, on EASY, or a Test, the custom tour's Test series.
    protected static Match OpenMatch(GameMode mode, Mode kind, int overs, bool tutorial = false)
    {
        BootToMenu();
        if (!tutorial) Prefences.p.IsFTUE = false;
        string log = kind == Mode.TEST ?
            Run("frames 1", "call LoadGameMenu.customTourButton false", "call TeamSelectionScreen.next", "set CustomTourSeriesSettings.odiToggle.isOn false",
                "set CustomTourSeriesSettings.t20Toggle.isOn false", "call CustomTourUI.goToTourDashBoard", "frames 1", "call CustomTourDashboard.onClickTestSeries",
                "frames 1", "call CustomTourUI.loadMatchSelection", "frames 1", "call CustomTourMatch.btn.onClick.Invoke", "frames 1",
                "call PlayerCustomization.next", "call StadiumSelectionScreen.confirm") :
            Run("call LoadGameMenu.quickMatchButton", "call TeamSelectionScreen.next", "call PlayerCustomization.next",
                "call GameSettingScreen.overLayout.ButtonClick " + Array.IndexOf(mode.allowedOvers, overs), "call GameSettingScreen.difficultyLayout.ButtonClick 0",
                "call GameSettingScreen.gameModeLayout.ButtonClick " + Array.IndexOf(mode.allowedModes, kind), "call LoadGameMenu.gameSettingNext",
                "call StadiumSelectionScreen.confirm");
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 300);
        Assert.True(Engine.ActiveScene == "GameSceneG", log);
        Assert.Equal((kind, overs), (Match.mmd.gameMode.mode, Match.mmd.noOfOvers));
        return Match.mmd;
    }

    // Ends the stadium fly-by with a tap and runs until the toss screen is up.
    protected static void TapThroughStadium()
    {
        RunUntil(() => CutSceneManager.csm.activeCutScene == StadiumCutScene.instance, 50);
        Assert.Same(StadiumCutScene.instance, CutSceneManager.csm.activeCutScene);
        Input.mouseButtonsUp.Add(0);
        Engine.RunFrames(1);
        Input.ResetInputs();
        RunUntil(() => CutSceneManager.csm.activeCutScene == TossCutScene.instance, 200);
        Assert.Same(TossCutScene.instance, CutSceneManager.csm.activeCutScene);
    }

    // Auto-plays the current innings to its end, as the pause menu's "Autoplay Innings" does once its video is watched.
    protected static Innings AutoPlayInnings()
    {
        CutSceneManager.csm.resetCutScenesAndManager(true);
        Innings innings = Match.mmd.currentInnings;
        AutoPlayScreen.instance.callback_rewardedAutoplayInning();
        RunUntil(() => innings.isComplete, 1500);
        Assert.True(innings.isComplete);
        return innings;
    }

    // Plays the opening cut scenes with the user choosing to bat or bowl, until the match starts.
    protected static Innings StartMatch(bool userBats)
    {
        TapThroughStadium();
        if (userBats) Toss_Controller.instance.selectBattingBtn(); else Toss_Controller.instance.selectBowlingBtn();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchRunning, 200);
        Assert.Equal(GameManager.matchRunning, GameManager.gm.currentState);
        return Match.mmd.currentInnings;
    }
}

// The game-server stand-in started in-process on a free loopback port, GAME_SERVER_URL pointing at it until it stops.
public sealed class GameServerStandIn
{
    WebApplication server;
    string previousServerUrl;

    public static async Task<GameServerStandIn> StartAsync()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string url = "http://127.0.0.1:" + port;
        var s = new GameServerStandIn();
        s.server = await GameServer.Server.StartAsync(url);
        s.previousServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        return s;
    }

    public async Task StopAsync()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", previousServerUrl);
        await server.StopAsync();
        await server.DisposeAsync();
    }
}
