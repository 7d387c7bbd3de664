/*
 * Plays the game the way a user would, through Commands text commands such as click, type, slide
 * and key, on a fresh data folder for each test. The tests cover the main menu and settings,
 * customization, SDK start-up, ad counting, round setup and the loading screen. Run("screen")
 * returns lines shaped "Label: value", which the assertions search for; Printed captures console
 * output such as SDK logs and opened links. Engine.Step, or Engine.Flush for wall-clock effects,
 * is called after actions whose results appear only in a later frame.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Galnovo.ADSystem;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2 to 6 and 16, played from the host's menu.</summary>
public class MenuTests : Fresh
{
    [Fact]
    public void MainMenuSavesTheNameAndRunsSettingsLinksPlayAndExit()
    {
        StartGame();
        Run("type PlayerName Skipper");
        // Typing the name is enough to write it to User.thi; no save command is issued.
        Assert.Contains("\"m_name\":\"Skipper\"", File.ReadAllText(Path.Combine(DataFolder, "User.thi")));

        Run("click Settings");
        // Fresh settings start at quality Good and audio On; one click each turns them to
        // Beautiful and off, and Tutorial sets ForceTutorial to 1.
        Assert.Contains("QualityText: Good", Run("screen"));
        Assert.Contains("AudioText: On", Run("screen"));
        Run("click Quality");
        Run("click Audio");
        Run("click Tutorial");
        Assert.Contains("QualityText: Beautiful", Run("screen"));
        // The value shown on screen must match the engine's quality level, read as an int through
        // the QualityLevel enum.
        Assert.Equal((int)QualityLevel.Beautiful, QualitySettings.GetQualityLevel());
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Audio"), PlayerPrefs.GetInt("ForceTutorial")));
        Run("click Close");
        Assert.DoesNotContain("QualityText", Run("screen"));

        Assert.Contains("https://twitch.example/boats", Printed(() => Run("click Twitch")));
        Run("click Play");
        // One fixed step lets the scene load requested by Play take place, so the GameSession
        // exists afterwards.
        Engine.Step(Time.fixedDeltaTime);
        Assert.NotNull(Object.FindObjectOfType<GameSession>());
        Run("click Exit");
        // Inside the round, Exit alone does not request a quit; only after Escape does the next
        // Exit click set QuitRequested.
        Assert.False(Engine.QuitRequested);
        Run("key Escape");
        Run("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CustomizationBrowsesShowsRequirementsAndSavesASelection()
    {
        StartGame();
        Run("slide BoatScroll 0.5");
        var row = Object.FindObjectOfType<ContentSlider>().prototypeContainer;
        // Sliding the boat scroll to 0.5 puts the row at x = -150 with exactly two entries active.
        Assert.Equal(-150, row.localPosition.x);
        Assert.Equal(2, row.Cast<Transform>().Count(entry => entry.gameObject.activeSelf));
        Run("click Customize");
        string screen = Run("screen");
        Assert.Contains("Topic: Boats", screen);
        Assert.Contains("ObjectName: Dinghy", screen);
        Assert.Contains("Selected: Selected", screen);

        Run("click Next");
        screen = Run("screen");
        Assert.Contains("ObjectName: Trawler", screen);
        Assert.Contains("RequirementName: Food collected", screen);
        Assert.Contains("RequirementValues: 0/1000", screen);
        // The Trawler still needs 1000 food collected, so no Select button is offered.
        Assert.DoesNotContain("[Select]", screen);
        Run("click Next");
        // A second Next wraps from the Trawler back to the Dinghy, so this list cycles through two
        // boats.
        Assert.Contains("ObjectName: Dinghy", Run("screen"));

        Run("click TopicLeft");
        Assert.Contains("Topic: Archipelagos", Run("screen"));
        Run("click Previous");
        Assert.Contains("ObjectName: Far Reef", Run("screen"));
        // Going Previous from the start of the archipelago list wraps to Far Reef, whose
        // requirement stands at 0 of 3.
        Assert.Contains("RequirementValues: 0/3", Run("screen"));
        Run("click Close");

        // Setting FishCollected to 1000 meets the Trawler's "Food collected" requirement;
        // RulesTests shows the same pairing of that stat with that description.
        GeneralManager.Instance.User.stats.FishCollected = 1000;
        Run("click Customize");
        Run("click TopicRight");
        Run("click Previous");
        Assert.DoesNotContain("Locked", Run("screen"));
        Run("click Select");
        Assert.Equal(1, GeneralManager.Instance.User.SkinID);
        Assert.Contains("\"m_SkinID\":1", File.ReadAllText(Path.Combine(DataFolder, "User.thi")));
        // Moving on with Next without selecting and then reopening still shows the Trawler as
        // selected, so the screen opens on the saved SkinID rather than on the last item browsed.
        Run("click Next");
        Run("click Close");
        Run("click Customize");
        screen = Run("screen");
        Assert.Contains("ObjectName: Trawler", screen);
        Assert.Contains("Selected: Selected", screen);
    }

    [Fact]
    public void SdksStartOnceAndGameEventsReachFacebook()
    {
        string printed = Printed(() =>
        {
            StartGame();
            Run("click Play");
            Engine.Step(0.1f);
            Run("key Escape");
            Run("click Menu");
            Engine.Step(0.1f);
        });
        // Returning from the round to the menu must not start either SDK a second time, so each
        // init line is printed exactly once.
        Assert.Single(printed.Split('\n'), l => l.StartsWith("[Facebook] Init"));
        Assert.Single(printed.Split('\n'), l => l.StartsWith("[AppsFlyer] init"));
        Assert.Contains("[Facebook] LogAppEvent won_round", Printed(() => GeneralManager.Instance.User.LogWin()));
    }

    [Fact]
    public void AdRequestsReachTheProviderAndCount()
    {
        StartGame();
        AdHandler.Instance.RequestRewardAdd(null);
        AdHandler.Instance.RequestInterStitial();
        // Only the banner request's console output is checked here; the counts below show that the
        // reward and interstitial requests are each counted once.
        Assert.Contains("Showed an ad", Printed(() => AdHandler.Instance.RequestBanner()));
        var stats = GeneralManager.Instance.User.stats;
        Assert.Equal((1, 1), (stats.RewardVideosWatched, stats.ForcedVideosWatched));
    }

    [Fact]
    public void RoundSetupSpawnsTheArchipelagoAndThePlayers()
    {
        StartRound();
        var session = GameSession.CurrentSession;
        var players = session.playerSpawner.players;
        // Every seat up to MAXPLAYERS is filled; only the first player's boat has the clicker
        // controller, and all the others have AI controllers.
        Assert.Equal(Settings.Game.MAXPLAYERS, players.Count);
        Assert.Same(session.islandSpawner.islands[0], You.Island);
        Assert.IsType<BoatClicker>(You.Boat.controller);
        Assert.All(players.Skip(1), p => Assert.IsType<AIPlayer>(p.Boat.controller));
        Assert.Contains(You.Boat.transform.Cast<Transform>(), child => child.name == "Dinghy Model(Clone)");
        Assert.NotEmpty(session.islandSpawner.fish);
        // Islands past the first players.Count, which are not home islands, start with decay
        // paused and with 100 to 239 food.
        Assert.All(session.islandSpawner.islands.Skip(players.Count), island =>
        {
            Assert.True(island.PauseDecay);
            Assert.InRange(island.Island_Loot.food, 100, 239);
        });
        string look = Run("look");
        Assert.Equal(players.Count, look.Split('\n').Count(l => l.StartsWith("Boat ")));
        // The leaderboard shows exactly LEADERBOARDLENGHT rows, however many players there are.
        Assert.Equal(Settings.UI.LEADERBOARDLENGHT, Run("screen").Split('\n').Count(l => l.StartsWith("RowText: #")));
    }

    [Fact]
    public void PlayShowsTheLoadingScreenWhoseHintsCycle()
    {
        StartGame();
        Run("click Play");
        string screen = Run("screen");
        Assert.Contains("Hint: Drag to steer your boat.", screen);
        Assert.Contains("LoadingText: Loading.", screen);
        // The dots of the loading text advance with real time, so the test sleeps and then flushes
        // instead of stepping the engine.
        Thread.Sleep(500);
        Engine.Flush();
        Assert.Contains("LoadingText: Loading..", Run("screen"));
    }
}
