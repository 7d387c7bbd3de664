/*
 * Drives the running engine through Engine.Reset and Engine.Step to check four things: the saved
 * profile and the play streak across restarts, loot on islands cloned from one prefab, a boat
 * unloading at its home island, and a drifting crate's lifetime. Because it derives from Fresh,
 * each test starts on its own empty data folder, and that folder survives the Engine.Reset calls
 * inside a test. A restart can therefore read back what the previous start wrote to User.thi.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Job 1 and the rules that need running objects.</summary>
public class EngineTests : Fresh
{
    [Fact]
    public void FirstStartWritesTheProfileAndLaterStartsReadItAndUpdateTheStreak()
    {
        Assert.Equal("New Player", GeneralManager.Instance.User.Name);
        // The first start finds no profile, so it writes one with the default name; the next
        // assertion shows that a rename is written to disk at once, with no explicit save.
        Assert.Contains("\"m_name\":\"New Player\"", File.ReadAllText(Path.Combine(DataFolder, "User.thi")));
        GeneralManager.Instance.User.Name = "Skipper";
        Assert.Contains("Skipper", File.ReadAllText(Path.Combine(DataFolder, "User.thi")));

        // This restart keeps GAME_DATA_PATH, so the profile is read back from the same User.thi
        // rather than created anew.
        Engine.Reset();
        var stats = GeneralManager.Instance.User.stats;
        Assert.Equal("Skipper", GeneralManager.Instance.User.Name);
        stats.startDate = DateTime.Now.AddDays(-10);
        stats.lastPlayed = DateTime.Now.AddDays(-3);
        stats.currentStreak = stats.longestStreak = 7;
        GeneralManager.Instance.SaveUser();

        Engine.Reset();
        stats = GeneralManager.Instance.User.stats;
        // The profile was last played three days before this start, so the current streak drops to
        // 0 while the longest stays at 7.
        Assert.Equal((0, 7), (stats.currentStreak, stats.longestStreak));
    }

    static Island NewIsland()
    {
        Content.Load();
        return UnityEngine.Object.Instantiate(Content.Archipelagos.profiles[0].Islands[0]).GetComponent<Island>();
    }

    [Fact]
    public void IslandsFromOnePrefabKeepSeparateLootAndGiveAtMostHalf()
    {
        var island = NewIsland();
        var other = NewIsland();
        island.Island_Loot = new Loot(100, 40);
        // The other clone still has 0 food, so setting one island's loot does not change the
        // prefab or its sibling.
        Assert.Equal(0, other.Island_Loot.food);

        var taken = island.GetLoot(new Loot(30, 30));
        // From (100, 40), asking for (30, 30) gives 30 food but only 20 people, half of 40; the
        // island keeps (70, 20), and a later request for (1000, 1000) gets half of each, (35, 10).
        Assert.Equal((30, 20), (taken.food, taken.people));
        Assert.Equal((70, 20), (island.Island_Loot.food, island.Island_Loot.people));
        taken = island.GetLoot(new Loot(1000, 1000));
        Assert.Equal((35, 10), (taken.food, taken.people));
    }

    [Fact]
    public void ABoatArrivingHomeUnloadsAndGainsExperience()
    {
        StartRound();
        var home = You.Island;
        float gained = 0;
        home.OnExperienceGained += xp => gained += xp;
        You.Boat.Inventory = new Loot(300, 100);

        You.Boat.OnArival(home, false);
        Assert.Equal(150, gained);
        Assert.Equal(150, You.experience);
        // Unloading (300, 100) moves the whole cargo to the island, so the asserted totals mean
        // home held 1000 food and 500 people before the arrival.
        Assert.Equal((1300, 600), (home.Island_Loot.food, home.Island_Loot.people));
        Assert.Equal((0, 0), (You.Boat.Inventory.food, You.Boat.Inventory.people));
    }

    [Fact]
    public void ACrateFloatsFifteenSecondsAndIsThenGone()
    {
        StartRound();
        var crate = UnityEngine.Object.Instantiate(Content.Boat.GetComponent<Boat>().Crate, new Vector3(0, 0, -300), Quaternion.identity).GetComponent<DriftingBox>();
        Assert.Contains(crate, TargetManager.instance.GetAITargets());

        // 14.5 s and then 15.5 s of stepping bracket the fifteen-second lifetime; after that,
        // crate == null holds through Object's equality, which treats a destroyed object as null.
        Engine.Step(14.5f);
        Assert.True(crate);
        Engine.Step(1);
        Assert.True(crate == null);
        Assert.DoesNotContain(crate, TargetManager.instance.GetAITargets());
    }
}
