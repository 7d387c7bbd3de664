using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh on an empty data folder.</summary>
public abstract class Fresh : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "boats-test-" + Guid.NewGuid());

    protected Fresh()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateDirectory(DataFolder).FullName);
        Engine.Reset();
    }

    /// <summary>Starts the host's world: assets, both scenes, the menu loaded and its first frame run.</summary>
    protected static void StartGame()
    {
        World.Start();
        Engine.Step(Time.fixedDeltaTime);
    }

    /// <summary>Starts the game, plays from the menu and lets the round's first frame run.</summary>
    protected static void StartRound(bool tutorialDone = true)
    {
        StartGame();
        if (tutorialDone) PlayerPrefs.SetInt("tutComplete", 1);
        Run("click Play");
        Engine.Step(0.1f);
    }

    protected static Player You => GameSession.CurrentSession.playerSpawner.GetPlayer;

    /// <summary>What the console shows while the action runs.</summary>
    protected static string Printed(Action action)
    {
        var before = Console.Out;
        var captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); }
        finally { Console.SetOut(before); }
        return captured.ToString();
    }

    protected static string Run(string command) => Commands.Run(command);

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataFolder, true);
    }
}
