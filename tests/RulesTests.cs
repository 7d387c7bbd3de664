/*
 * Checks game rules on plain objects without starting the engine. The class does not derive from
 * Fresh, so no data folder is made and Engine.Reset is never called. The tests cover point
 * spacing, Loot arithmetic and decay, requirement checks, the play streak, level thresholds and
 * the upgrade effect text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rules that need no running engine.</summary>
public class RulesTests
{
    [Fact]
    public void NodeGeneratorKeepsPointsInsideAndApartAndRepeatsForASeed()
    {
        // Radius 3 in a 25 by 25 area: every point must lie in [0, 25) on both axes, every pair
        // must be at least 3 apart (squared distance at least 9), seed 42 must give the same list
        // again and seed 43 a different one.
        var points = NodeGenerator.GeneratePoints(3, new Vector2(25, 25), 42);
        Assert.True(points.Count > 10);
        Assert.All(points, p => Assert.True(p.x >= 0 && p.x < 25 && p.y >= 0 && p.y < 25));
        for (int i = 0; i < points.Count; i++)
            for (int j = i + 1; j < points.Count; j++)
                Assert.True((points[i] - points[j]).sqrMagnitude >= 9);
        Assert.Equal(points, NodeGenerator.GeneratePoints(3, new Vector2(25, 25), 42));
        Assert.NotEqual(points, NodeGenerator.GeneratePoints(3, new Vector2(25, 25), 43));
    }

    [Fact]
    public void LootOperatorsMakeNewValuesAndDivideWholeUnits()
    {
        var a = new Loot(7, 5);
        var b = new Loot(2, 9);
        var sum = a + b;
        var difference = a - b;
        // Division truncates each part separately: 7/2 gives 3 and 5/2 gives 2. The last assertion
        // shows that a is unchanged, so each operator returns a new value.
        var half = a / 2;
        Assert.Equal((9, 14), (sum.food, sum.people));
        // Subtraction is not clamped: 5 - 9 leaves -4 people.
        Assert.Equal((5, -4), (difference.food, difference.people));
        Assert.Equal((3, 2), (half.food, half.people));
        Assert.Equal((7, 5), (a.food, a.people));
    }

    [Fact]
    public void DecayFeedsPeopleAndLosesThemWhenFoodRunsOut()
    {
        var fed = new Loot(100, 250);
        fed.Decay(0.02f);
        // Food drops from 100 to 95, the same as 250 people times the 0.02 rate.
        Assert.Equal((95, 250), (fed.food, fed.people));

        var hungry = new Loot(3, 250);
        hungry.Decay(0.02f);
        Assert.Equal((0, 247), (hungry.food, hungry.people));

        var starving = new Loot(0, 2);
        // With no food and a rate of 1, all the people are lost.
        starving.Decay(1);
        Assert.Equal(0, starving.people);
    }

    [Fact]
    public void RequiresListsExactlyWhatMetRequirementsRefuses()
    {
        var have = new Statistics { FishCollected = 500, GamesPlayed = 2, BoatsSank = 1 };
        Assert.True(have.MetRequirements(new Statistics { FishCollected = 500, GamesPlayed = 1 }));
        // Equal counts count as met, and fields left at zero ask for nothing, so Requires returns
        // an empty list.
        Assert.Empty(have.Requires(new Statistics { FishCollected = 500, GamesPlayed = 1 }));

        var needed = new Statistics { FishCollected = 1000, GamesPlayed = 2, BoatsSank = 3 };
        Assert.False(have.MetRequirements(needed));
        var missing = have.Requires(needed);
        // GamesPlayed 2 against 2 is met and left out; the two shortfalls come boats first, then
        // food, each with a have/need string.
        Assert.Equal(new[] { "Total Boats Sank", "Food collected" }, missing.Select(m => m.Description));
        Assert.Equal(new[] { "1/3", "500/1000" }, missing.Select(m => m.Values));
    }

    [Fact]
    public void CheckDateStartsKeepsOrBreaksTheStreak()
    {
        // A start date of 0 counts as never started: CheckDate sets the start to now and resets
        // both streaks to 0.
        var first = new Statistics { m_startDate = 0, longestStreak = 4 };
        first.CheckDate();
        Assert.Equal((0, 0), (first.currentStreak, first.longestStreak));
        Assert.True(DateTime.Now - first.startDate < TimeSpan.FromMinutes(1));

        var kept = new Statistics { startDate = DateTime.Now.AddDays(-3.2), lastPlayed = DateTime.Now.AddHours(-30), longestStreak = 2 };
        kept.CheckDate();
        // Started 3.2 days ago and last played 30 hours ago, the streak becomes 3, the whole days
        // since the start, and the longest rises from 2 to 3.
        Assert.Equal((3, 3), (kept.currentStreak, kept.longestStreak));

        var broken = new Statistics { startDate = DateTime.Now.AddDays(-9), lastPlayed = DateTime.Now.AddDays(-2), currentStreak = 7, longestStreak = 7 };
        broken.CheckDate();
        Assert.Equal((0, 7), (broken.currentStreak, broken.longestStreak));
        // Two days without play breaks the streak: the current streak goes to 0, the longest keeps
        // 7 and the start date moves to now.
        Assert.True(DateTime.Now - broken.startDate < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void LevelAndProgressLieBetweenThresholds()
    {
        var levels = ScriptableObject.CreateInstance<PlayerLevelSettings>();
        levels.Thresholds = new List<float> { 0, 10, 50 };
        // With thresholds 0, 10 and 50, a value of 30 lies halfway between 10 and 50, giving level
        // 2 at 0.5; 5 gives level 1 at 0.5; 80 is past the last threshold, giving level 3 at 1.
        Assert.Equal((2, 0.5f), levels.GetLevelAndProgress(30));
        Assert.Equal((1, 0.5f), levels.GetLevelAndProgress(5));
        Assert.Equal((3, 1f), levels.GetLevelAndProgress(80));
    }

    [Fact]
    public void EffectToStringListsOnlyNonZeroStats()
    {
        var upgrade = ScriptableObject.CreateInstance<UpgradeProfile>();
        upgrade.stats = new BoatStats { Speed = 2, Capacity = 5 };
        // Each non-zero stat prints as "Name: +value " with a trailing space; stats left at zero
        // are omitted, so an all-zero BoatStats gives an empty string.
        Assert.Equal("Speed: +2 Capacity: +5 ", upgrade.EffectToString());
        upgrade.stats = new BoatStats();
        Assert.Equal("", upgrade.EffectToString());
    }
}
