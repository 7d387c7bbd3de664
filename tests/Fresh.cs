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
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataFolder);
        Engine.Reset();
    }

    /// <summary>Starts the host's world: assets, both scenes, the menu loaded and its first frame run.</summary>
    protected static void StartGame()
    {
        World.Start();
        Engine.Step(Time.fixedDeltaTime);
    }

    protected static string Run(string command) => Commands.Run(command);

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataFolder, true);
    }
}
