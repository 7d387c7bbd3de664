using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

    /// <summary>Starts the game, plays a seeded round from the menu and lets its first frames run.</summary>
    protected static void StartRound()
    {
        UnityEngine.Random.InitState(7);
        StartGame();
        PlayerPrefs.SetInt("tutComplete", 1);
        Run("click Play");
        Engine.Step(0.1f);
    }

    /// <summary>Drags toward a place, for as long as the boat needs to get there.</summary>
    protected static void SailTo(Vector3 place, float extra = 0.5f)
    {
        var way = place - You.Boat.transform.position;
        Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", way.x, way.z, way.magnitude / You.Boat.stats.Speed + extra));
    }

    protected static Component Nearest(IEnumerable<Component> things) =>
        things.OrderBy(c => Vector3.Distance(c.transform.position, You.Boat.transform.position)).First();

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
