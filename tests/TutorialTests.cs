/*
 * Drives the game through text commands to check the tutorial round and the tutorial screens. Page
 * is the shared helper: each call reads one TutorialText line from the screen dump and then clicks
 * TutorialNext, so the next assertion sees the following page. The first test walks the first
 * round through its pages in order, sailing, waiting and upgrading between them, then checks the
 * logged completion events and that the tutorial component is gone. The other two check that a
 * many-line step shows each line once, and that the intro screens hold the boat until dismissed
 * and do not come back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 and 14: the tutorial round and the tutorial screens.</summary>
public class TutorialTests : Fresh
{


    /// <summary>Reads the shown tutorial page and moves on with its button.</summary>
    static string Page()
    {
        // The short step lets the UI refresh before the screen is read; with no tutorial line the
        // result is an empty string, so a Contains check fails plainly instead of hitting a null.
        Engine.Step(0.1f);
        string text = Run("screen").Split('\n').FirstOrDefault(l => l.StartsWith("TutorialText: ")) ?? "";
        Run("click TutorialNext");
        return text;
    }

    [Fact]
    public void TheFirstRoundRunsTheNineTutorialStepsAndThenANormalRound()
    {
        // A fixed seed keeps the spawn layout the same each run, and with it which opponent and
        // island are nearest.
        Random.InitState(3);
        StartGame();
        var log = Printed(() =>
        {
            Run("click Play");
            Engine.Step(0.1f);
            // Two GotIt clicks dismiss the two intro screens before the tutorial pages begin.
            Run("click GotIt");
            Run("click GotIt");
            var spawner = GameSession.CurrentSession.islandSpawner;
            var game = GameSession.CurrentSession.GetComponent<TutorialGame>();
            Assert.NotNull(Object.FindObjectOfType<TutorialNode>());

            Assert.Contains("Sail away from home", Page());
            // Opponent positions are taken before the drag so the next check can confirm that the
            // player who quit is the one nearest the boat.
            var opponents = GameSession.CurrentSession.playerSpawner.players.Where(p => p != You).ToDictionary(p => p, p => p.Boat.transform.position);
            Run("drag 0 -100 2");
            Assert.Contains("loot its people", Page());
            Assert.Same(opponents.Keys.OrderBy(p => Vector3.Distance(opponents[p], You.Boat.transform.position)).First(), opponents.Keys.Single(p => p.HasQuit));
            SailTo(Nearest(spawner.islands.Where(i => i != You.Island)).transform.position);
            Assert.Contains("Bring the loot home", Page());
            Engine.Step(2.5f);
            SailTo(You.Island.transform.position);
            Assert.Contains("fish school", Page());
            Engine.Step(2.5f);
            SailTo(Nearest(spawner.fish).transform.position);
            Assert.Contains("Bring the food home", Page());
            SailTo(You.Island.transform.position);
            Assert.Contains("Ram one", Page());
            Engine.Step(2.5f);
            var weak = GameSession.CurrentSession.playerSpawner.players.Where(p => p.Boat != null && p.Boat.gameObject.activeSelf && p != You).ToList();
            SailTo(Nearest(weak.Select(p => p.Boat)).transform.position);
            Engine.Step(3);
            Assert.Contains("strong boat comes", Page());
            Engine.Step(12);
            Assert.Contains("stronger than it", Page());
            // Up to four fish trips with an upgrade after each, ending early if the tutorial's
            // step list empties; a "Level up!" page can appear after landing food and must be
            // clicked through first.
            for (int trip = 0; trip < 4 && game.steps.Count > 0; trip++)
            {
                Engine.Step(2.5f);
                SailTo(Nearest(spawner.fish).transform.position);
                SailTo(You.Island.transform.position);
                Engine.Step(0.1f);
                if (Run("screen").Contains("Level up!")) Run("click TutorialNext");
                Run("click Upgrade");
            }
            Assert.Contains("ram the strong boat", Page());
            Engine.Step(2.5f);
            var strong = GameSession.CurrentSession.playerSpawner.players.First(p => p.Boat != null && p.Boat.gameObject.activeSelf && p != You);
            // Up to five ramming tries, re-aiming at the strong boat's current position each time,
            // until its player quits.
            for (int tries = 0; tries < 5 && !strong.HasQuit; tries++)
            {
                SailTo(strong.Boat.transform.position, 0.2f);
                Engine.Step(2.5f);
            }
            Assert.Contains("ready to go", Page());
            Engine.Step(0.1f);
        });
        // Printed captured everything logged during the run, and all nine completion events must
        // be in it.
        for (int step = 1; step <= 9; step++) Assert.Contains("Tutorial_Complete_Step" + step, log);
        Assert.Null(GameSession.CurrentSession.GetComponent<TutorialGame>());
        // Once the tutorial is over, the round has a full MAXPLAYERS set of active boats.
        Assert.Equal(Settings.Game.MAXPLAYERS, GameSession.CurrentSession.playerSpawner.players.Count(p => p.Boat.gameObject.activeSelf));
    }

    [Fact]
    public void AStepOfManyLinesShowsEachLineOnceAndThenCloses()
    {
        StartRound();
        var lines = new List<string> { "one", "two", "three", "four" };
        // One null sprite per line keeps the sprite list the same length as the four lines.
        GameUI.instance.TutorialDisplay.Display(new TutorialStep(new SpriteContainer { NameTag = "Lines", lines = lines, sprites = new List<Sprite> { null, null, null, null } }));
        foreach (var line in lines) Assert.Equal("TutorialText: " + line, Page());
        // After the last line has been clicked through, no tutorial text remains on screen.
        Assert.DoesNotContain("TutorialText", Run("screen"));
    }

    [Fact]
    public void ScreensShowOneAtATimeHoldTheBoatAndStayClosed()
    {
        StartRound();
        var start = You.Boat.transform.position;
        // Exactly one screen is shown at round start.
        Assert.Single(Run("screen").Split('\n'), l => l.StartsWith("TutorialScreenText: "));
        Run("drag 100 0 1");
        // While a screen is open, dragging leaves the boat where it was.
        Assert.Equal(start, You.Boat.transform.position);
        Run("click GotIt");
        Assert.Contains("Bring loot home to grow", Run("screen"));
        // Dismissing the second screen logs the completion event.
        Assert.Contains("fb_mobile_tutorial_completion", Printed(() => Run("click GotIt")));
        Assert.DoesNotContain("TutorialScreenText", Run("screen"));
        Run("drag 100 0 1");
        Assert.NotEqual(start, You.Boat.transform.position);

        // Going back to the menu and playing again must not bring the screens back.
        Run("key Escape");
        Run("click Menu");
        Engine.Step(0.1f);
        Run("click Play");
        Engine.Step(0.1f);
        Assert.DoesNotContain("TutorialScreenText", Run("screen"));
    }
}
