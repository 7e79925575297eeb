using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with its own saved-data folder and the host's scene table.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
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
}
