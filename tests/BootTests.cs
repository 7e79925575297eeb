using System;
using System.Linq;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using Xunit;

// The boot to the main menu with the bundled data and a quick match set up through the menu, then the data rules
// the boot rests on.
public class BootTests : GameTest
{
    public BootTests()
    {
        BootStatics.Reset();
    }

    static void BootToMainMenu()
    {
        Engine.LoadScene("splashCricket");
        RunUntil(() => Application.loadedLevelName == "MainMenu", 300);
        Engine.RunFrames(1);
    }

    [Fact]
    public void TheSplashLoadsThePlayersAndTeamsAndOpensTheMainMenu()
    {
        BootToMainMenu();

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(ServerDataConfigTeams.serverDataLoadingComplete);
        Assert.NotNull(LoadGameMenu.instance);
        Assert.Equal(298, AllPlayerData.apd.allplayerInfo.Length);
        Assert.Equal(298, AllPlayerData.apd.pvpAllPlayerInfo.Length);
        Assert.Equal(26, AllTeamData.atd.allTeams.Length);
        foreach (Team t in AllTeamData.atd.allTeams)
        {
            Assert.Equal(11, t.rosterPlayerInfos.Length);
            Assert.NotNull(t.archRival);
            Assert.All(t.rosterPlayerInfos, p => Assert.Equal(t.teamName, p.country));
        }
        // Every team a mode lists is in the data.
        Assert.DoesNotContain(null, AllTeamData.atd.testModeTeams);
        Assert.DoesNotContain(null, AllTeamData.atd.odiModeTeams);
        Assert.DoesNotContain(null, AllTeamData.atd.iplModeTeams);

        Team ind = AllTeamData.atd.getTeamFromShortName("IND");
        Assert.Equal("India", ind.fullName);
        Assert.Same(AllTeamData.atd.getTeamFromShortName("PAK"), ind.archRival);
        Assert.Same(AllPlayerData.allPlayerInfos["IND1"], ind.captainPlayerInfo);
        // Pace from km/h to m/s, turn divided by 5, each look part read.
        PlayerInfo spinner = AllPlayerData.allPlayerInfos["IND11"];
        Assert.True(spinner.ability.isSpinBowler && spinner.ability.islegSpinBowler);
        Assert.Equal(92 * 0.2777778f, spinner.ability.maxBowlingSpeed, 3);
        Assert.Equal(3f, spinner.ability.maxTurn, 3);
        Assert.Equal(12, spinner.modelConfig.Count);
        Assert.Equal("1E3C8C", spinner.modelConfig[ModelKeyNames.Tshirt].firstTexColor.hex);
        Assert.DoesNotContain(Debug.Errors, e => e.Contains("LOOK CONFIG") || e.Contains("ArchRival") || e.Contains("!=11"));

        string output = Run("show AllTeamData.allTeams[5].fullName", "show AllPlayerData.allplayerInfo.Length");
        Assert.Contains("AllTeamData.allTeams[5].fullName = India", output);
        Assert.Contains("AllPlayerData.allplayerInfo.Length = 298", output);
    }

    [Fact]
    public void AQuickMatchIsSetUpThroughTheMenusHandlers()
    {
        BootToMainMenu();
        Team[] teams = AllTeamData.atd.odiModeTeams;
        int ind = Array.FindIndex(teams, t => t.teamName == "IND");
        int aus = Array.FindIndex(teams, t => t.teamName == "AUS");

        Run("call LoadGameMenu.quickMatchButton");
        // The teams are chosen with the lists' scroll buttons: yours from the first team, the opponent from the second.
        foreach (var (list, from, to) in new[] { ("ssvYourTeam", 0, ind), ("ssvOpponentTeam", 1, aus) })
            for (int i = from; i != to; i += Math.Sign(to - from))
                Run("call TeamSelectionScreen." + list + (to > from ? ".scrollDownBtn" : ".scrollUpBtn"), "frames 20");
        Assert.Equal("India", TeamSelectionScreen.instance.yourTeamName.text);
        Assert.Equal("Australia", TeamSelectionScreen.instance.opponentTeamName.text);
        string output = Run(
            "call TeamSelectionScreen.next",
            // Squad: the third player is renamed, bats left-handed and is saved.
            "call PlayerCustomization.yourteam[2].OnClick",
            "call PlayerCustomization.showEditScreen",
            "set EditPlayerScreen.playerName.text \"Captain Cool\"",
            "call EditPlayerScreen.disableEditing",
            "call EditPlayerScreen.onChangeBattingLeft",
            "call EditPlayerScreen.saveCustomizePlayer",
            "call PlayerCustomization.next",
            // Strategy: the opening bowler's field plan moves one arrangement on.
            "call LoadGameMenu.loadTeamStrategyScreen",
            "call TeamStrategyScreen.selectBowler 0",
            "call FieldViewMainMenu.changeFieldNext_",
            "call FieldViewMainMenu.hideFieldRadar",
            "call TeamStrategyScreen.confirmTeam",
            // Overs (index 3), difficulty HARD, full match.
            "call GameSettingScreen.overLayout.ButtonClick 3",
            "call GameSettingScreen.difficultyLayout.ButtonClick 2",
            "call GameSettingScreen.gameModeLayout.ButtonClick 1",
            "call LoadGameMenu.gameSettingNext",
            "call StadiumSelectionScreen.selectStadium 1",
            "call StadiumSelectionScreen.selectPitch 2",
            "call StadiumSelectionScreen.selectMatchTime 1",
            "call StadiumSelectionScreen.confirm",
            "show Match.noOfOvers",
            "show Match.difficulty");

        Assert.DoesNotContain("error:", output);
        Match m = Match.mmd;
        Assert.Equal("IND", m.yourTeam.teamName);
        Assert.Equal("AUS", m.opponentTeam.teamName);
        Assert.Equal("Captain Cool", AllPlayerData.allPlayerInfos["IND3"].name);
        Assert.False(AllPlayerData.allPlayerInfos["IND3"].isRightHanded);
        Assert.Equal(GameMode.quick.allowedOvers[3], m.noOfOvers);
        Assert.Equal(GameMode.quick.maxOversPerBowler[3], m.overLimitPerBowler);
        Assert.Same(GameMode.quick.bowlingSequenceArray[3], m.gameMode.bowlingSequence);
        Assert.Equal("HARD", m.difficulty);
        Assert.Equal(2, m.gameMode.difficultyD.index);
        Assert.Equal(Mode.FULLGAME, m.gameMode.mode);
        Assert.Equal(FieldManagerMainMenu.fm.activeIndex + 1, m.currentFeildArrangement);
        Assert.Equal(StadiumName.allStadiums[1].name, m.stadiumName.name);
        Assert.Same(PitchType.allPitches[2], m.stadiumPitchCondition);
        Assert.True(m.isNightMode);
        Assert.Contains("Match.noOfOvers = " + GameMode.quick.allowedOvers[3], output);
        Assert.Contains("Match.difficulty = HARD", output);

        // The match opens with the plan chosen on the menu's radar.
        string plan = FieldViewMainMenu.instance.fieldName.GetComponent<UnityEngine.UI.Text>().text;
        RunUntil(() => Application.loadedLevelName == "GameSceneG", 300);
        Assert.Equal(m.currentFeildArrangement, FieldManager.fm.activeIndex);
        Assert.Equal(plan, FieldManager.fm.currentArrangement.arrangementName);
    }

    [Fact]
    public void APlayerEditIsKeptAndLaidOverTheDataAtTheNextBoot()
    {
        BootToMainMenu();
        Team ind = AllTeamData.atd.getTeamFromShortName("IND");
        PlayerInfo p = AllPlayerData.allPlayerInfos["IND5"];
        CustomizePlayerData.cpd.updatePlayer("Keeper Five", false, true, "IND5", "IND", true, p);
        Assert.Same(p, ind.captainPlayerInfo);
        Assert.True(CustomizePlayerData.cpd.isTeamEdited);

        // A new start of the game with the same saved data.
        Engine.Reset();
        BootStatics.Reset();
        BootToMainMenu();
        Assert.Equal("Keeper Five", AllPlayerData.allPlayerInfos["IND5"].name);
        Assert.False(AllPlayerData.allPlayerInfos["IND5"].isRightHanded);
        Assert.Equal("IND5", AllTeamData.atd.getTeamFromShortName("IND").captainPlayerInfo.keyName);
        // Other teams keep their captains.
        Assert.Equal("AUS1", AllTeamData.atd.getTeamFromShortName("AUS").captainPlayerInfo.keyName);
    }

    [Theory]
    [InlineData("MainMenu")]
    [InlineData("GameSceneG")]
    public void ASceneOpenedBeforeTheDataLoadsTheSplashFirst(string scene)
    {
        Engine.LoadScene(scene);
        Assert.Equal("splashCricket", Application.loadedLevelName);
        RunUntil(() => Application.loadedLevelName == "MainMenu", 300);
        Assert.Equal(298, AllPlayerData.apd.allplayerInfo.Length);
    }

    [Fact]
    public void ADuplicateKeynameStopsTheBootWithTheDictionarysError()
    {
        // The players are read before the splash would read them (only the first read parses), with one keyname repeated.
        JsonReader.Deserialize<ServerDataConfigPlayers.RootObject>(System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.Root, "Player_data_demo.json")));
        ServerDataConfigPlayers.RootObject.results[20].keyname = "AUS4";
        ServerDataConfigPlayers.TransactionComplete = true;

        Engine.LoadScene("splashCricket");
        Engine.RunFrames(60);

        Assert.Contains(Debug.Errors, e => e.Contains("ArgumentException") && e.Contains("AUS4"));
        Assert.False(ServerDataConfigTeams.serverDataLoadingComplete);
        Assert.Equal("splashCricket", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(10)]
    [InlineData(12)]
    public void ATeamWithoutElevenPlayersIsReported(int players)
    {
        Engine.LoadScene("splashCricket");
        // The teams are parsed one frame before they are set up: the first team's list is changed in between.
        RunUntil(() => ServerDataConfigTeams.RootObject.results != null, 300);
        var first = ServerDataConfigTeams.RootObject.results[0];
        if (players < 11) first.players.RemoveAt(10);
        else first.players.Add("IND2");
        RunUntil(() => Application.loadedLevelName == "MainMenu", 60);

        Assert.Contains("AllTeamData::Initilise() result.players.Count !=11   ", Debug.Errors);
        Assert.Contains(players.ToString(), Debug.Errors);
        if (players < 11)
        {
            // Fewer than eleven: the eleventh player is read anyway and the set-up stops there.
            Assert.Contains(Debug.Errors, e => e.Contains("ArgumentOutOfRangeException"));
            Assert.False(ServerDataConfigTeams.serverDataLoadingComplete);
            Assert.Equal("splashCricket", Application.loadedLevelName);
        }
        else
        {
            // More than eleven: the first eleven make the team and the game goes on.
            Assert.Equal("MainMenu", Application.loadedLevelName);
            Assert.Equal(11, AllTeamData.atd.allTeams[0].rosterPlayerInfos.Length);
            Assert.DoesNotContain(AllPlayerData.allPlayerInfos["IND2"], AllTeamData.atd.allTeams[0].rosterPlayerInfos);
        }
    }
}

// The boot keeps its data in statics that outlive a scene: cleared so that each test boots afresh, as a new process does.
// Any test that boots through the splash scene calls this first.
public static class BootStatics
{
    public static void Reset()
    {
        ServerDataConfigPlayers.TransactionComplete = false;
        ServerDataConfigPlayers.RootObject.results = null;
        ServerDataConfigTeams.RootObject.results = null;
        ServerDataConfigTeams.serverDataLoadingComplete = false;
        AllPlayerData.allPlayerInfos.Clear();
        AllPlayerData.pvpAllPlayerInfos.Clear();
        MLTimerManager.allTimers.Clear();
        MEC.Timing.KillCoroutines();
        Debug.Errors.Clear();
    }
}
