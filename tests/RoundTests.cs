/*
 * Plays whole rounds through the inherited host helpers: a round is started, its opening screens
 * are clicked away, and then the tests move time forward with Engine.Step, steer your boat with
 * SailTo and read or click the rendered screen through Run. Assertions check game objects (boats,
 * islands, drifters, cameras) together with the persisted User stats. Most tests freeze the
 * opponents so that their positions stay fixed, and tests that change static settings such as
 * MAXPLAYERS or Screen.orientation put them back in a finally block, so later tests are
 * unaffected.
 */
using System.Globalization;
using System.Linq;
using Cinemachine;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 12 and 15: a round played from the host.</summary>
public class RoundTests : Fresh
{
    /// <summary>A round whose screens are closed and whose opponents stand still unless asked.</summary>
    static void Round(bool opponentsMove = false)
    {
        // The two GotIt clicks close, in order, the two screens shown when a round opens.
        StartRound();
        Run("click GotIt");
        Run("click GotIt");
        // MayUpdate is switched per opponent controller, and it is true only when a test asks for
        // moving opponents.
        foreach (var p in Opponents) p.Boat.controller.MayUpdate = opponentsMove;
    }

    /// <summary>
    /// The list is filtered by reference to You, and it can still hold dead players whose Boat is
    /// null, which is why later tests filter on Boat.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Player> Opponents => GameSession.CurrentSession.playerSpawner.players.Where(p => p != You);

    /// <summary>
    /// Takes the first line that starts with "label: " and parses the rest as an int; for example,
    /// "People: 42" with label "People" skips 8 characters and gives 42. It throws if no such line
    /// exists or the rest is not a number.
    /// </summary>
    static int Shown(string screen, string label) =>
        int.Parse(screen.Split('\n').First(l => l.StartsWith(label + ": ")).Substring(label.Length + 2));


    [Fact]
    public void SailingLootsAnIslandFillsFoodAtAFishAndUnloadsAtHome()
    {
        Round();
        var spawner = GameSession.CurrentSession.islandSpawner;
        var home = You.Island;
        // The first MAXPLAYERS islands are skipped, and the target is the nearest of the remaining
        // islands to home.
        var island = spawner.islands.Skip(Settings.Game.MAXPLAYERS).OrderBy(i => Vector3.Distance(i.transform.position, home.transform.position)).First();
        var stock = island.Island_Loot.people;
        Engine.Step(0.2f);
        // The second Pointer on the boat must point at the nearest thing of all: islands other
        // than home, fish, or opponents' boats.
        var nearest = You.Boat.GetComponentsInChildren<Pointer>()[1].lookatTarget;
        var closest = spawner.islands.Where(i => i != home).Cast<Component>().Concat(spawner.fish).Concat(Opponents.Select(p => p.Boat))
            .OrderBy(c => Vector3.Distance(c.transform.position, You.Boat.transform.position)).First();
        Assert.Same(closest.transform, nearest);

        SailTo(island.transform.position);
        Assert.True(You.Boat.IsDocked);
        // Docking takes half of the island's people, rounded down: a stock of 75 gives 37 to the
        // boat and leaves 38 on the island.
        Assert.Equal(stock / 2, You.Boat.Inventory.people);
        Assert.Equal(stock - stock / 2, island.Island_Loot.people);
        // After 2.5 s the boat has left the dock on its own.
        Engine.Step(2.5f);
        Assert.False(You.Boat.IsDocked);

        var fish = spawner.fish.OrderBy(f => Vector3.Distance(f.transform.position, You.Boat.transform.position)).First();
        SailTo(fish.transform.position);
        Assert.InRange(You.Boat.Inventory.food, You.Boat.MaxLoot.food - 10, You.Boat.MaxLoot.food);

        var cargo = You.Boat.Inventory;
        var before = home.Island_Loot;
        SailTo(home.transform.position, 1);
        // The tolerance is asymmetric, from 5 below to 30 above what simple addition gives,
        // because the island's people keep changing during the sail home.
        Assert.InRange(home.Island_Loot.people, before.people + cargo.people - 5, before.people + cargo.people + 30);
        Assert.True(You.experience > 0);
        Engine.Step(3);
        string screen = Run("screen");
        // After 3 s the screen's People and Fish numbers must match the island within ±5 and ±20.
        Assert.InRange(Shown(screen, "People"), home.Island_Loot.people - 5, home.Island_Loot.people + 5);
        Assert.InRange(Shown(screen, "Fish"), home.Island_Loot.food - 20, home.Island_Loot.food + 20);
        Assert.Contains("Level: lvl:" + You.GetCurrentLevel, screen);
        Assert.Equal(cargo.food, GeneralManager.Instance.User.stats.FishCollected);
    }

    static string Screen => Run("screen");

    static bool Shows(HouseLevels house, GameObject building) => house.gameObject.activeSelf && building.activeSelf;

    [Fact]
    public void IslandFoodDecaysPeopleGrowVillagersFollowAndAnEmptyIslandKillsItsOwner()
    {
        Round();
        var home = You.Island;
        int food = home.Island_Loot.food, people = home.Island_Loot.people;
        Engine.Step(2.1f);
        // After 2.1 s food has fallen by 2% of people, rounded: 150 people cost 3 food.
        Assert.Equal(food - Mathf.RoundToInt(people * 0.02f), home.Island_Loot.food);
        Engine.Step(12.2f);
        Assert.True(home.Island_Loot.people > people);
        int villagers = Object.FindObjectsOfType<Person>().Count(v => v.meshes.activeSelf && Vector3.Distance(v.transform.position, home.transform.position) < 5);
        // One visible villager stands near home for every 25 people, using integer division: 110
        // people give 4.
        Assert.Equal(home.Island_Loot.people / 25, villagers);

        // Loot takes food first, then people, as the later food checks show; with 2000 food and
        // 1000 people, both a house and a tent are shown.
        home.Island_Loot = new Loot(2000, 1000);
        Assert.Contains(home.visuals.houses, house => Shows(house, house.House));
        Assert.Contains(home.visuals.houses, house => Shows(house, house.Tent));
        home.Island_Loot = new Loot(100, 100);
        Assert.Contains(home.visuals.houses, house => Shows(house, house.House));
        Assert.DoesNotContain(home.visuals.houses, house => Shows(house, house.Tent));
        // With 100 people, 100 / 25 gives 4 visible villagers.
        Assert.Equal(4, Object.FindObjectsOfType<Person>().Count(v => v.meshes.activeSelf && Vector3.Distance(v.transform.position, home.transform.position) < 5));

        // No food and 2 people: within 4.5 s the owner dies and the Defeat popup shows.
        home.Island_Loot = new Loot(0, 2);
        Engine.Step(4.5f);
        Assert.False(You.IsAlive);
        Assert.Contains("PopUpTitle: Defeat", Screen);
    }

    [Fact]
    public void RammingSinksAnEqualBoatSpillingItsCargoAndAStrongerBoatSinksTheRammer()
    {
        Round();
        var equal = Opponents.First();
        // The opponent is placed 8 units behind your boat, so sailing to it rams it.
        equal.Boat.transform.position = You.Boat.transform.position + new Vector3(0, 0, -8);
        SailTo(equal.Boat.transform.position);
        Assert.True(equal.Boat.IsSinking);
        Assert.False(You.Boat.IsSinking);
        Assert.Equal(1, GeneralManager.Instance.User.stats.BoatsSank);
        Engine.Step(2.5f);
        // 2.5 s after sinking, the opponent has quit and its boat has been removed.
        Assert.True(equal.HasQuit);
        Assert.True(equal.Boat == null);

        var stronger = Opponents.Last();
        // A large island loot makes this opponent the stronger boat, so it is your boat that sinks
        // this time.
        stronger.Island.Island_Loot = new Loot(5000, 5000);
        You.Lives = 2;
        // The home node position is read before the ram, to check the respawn point after one of
        // two lives is lost.
        var home = You.Boat.homeLocation.BoatNode.position;
        stronger.Boat.transform.position = You.Boat.transform.position + new Vector3(8, 0, 0);
        SailTo(stronger.Boat.transform.position);
        Assert.True(You.Boat.IsSinking);
        Assert.False(stronger.Boat.IsSinking);
        Engine.Step(2.5f);
        Assert.Equal(1, You.Lives);
        Assert.Equal(home, You.Boat.transform.position);
    }

    [Fact]
    public void ASunkBoatsCargoDriftsAsCratesAndSwimmersThatArePickedUp()
    {
        Round();
        var victim = Opponents.First();
        victim.Boat.Inventory = new Loot(250, 120);
        You.Island.Island_Loot = new Loot(3000, 1000);
        var spawner = GameSession.CurrentSession.islandSpawner;
        var places = spawner.islands.Cast<Component>().Concat(spawner.fish).Select(c => c.transform.position).ToList();
        // Tries 16 points 22.5° apart on a circle of radius 14 around home, for example i = 4
        // gives 90°, and keeps the first point more than 10 units from every island and fish.
        You.Boat.transform.position = Enumerable.Range(0, 16).Select(i => Quaternion.Euler(0, i * 22.5f, 0) * Vector3.forward * 14 + You.Island.transform.position)
            .First(p => places.All(place => Vector3.Distance(place, p) > 10));
        // The victim is placed 1.5 units away, so the collision happens within the 0.04 s step.
        victim.Boat.transform.position = You.Boat.transform.position + new Vector3(0, 0, -1.5f);
        Engine.Step(0.04f);
        var stats = GeneralManager.Instance.User.stats;
        // Each of the two crates is either still afloat or already counted as collected, and the
        // two swimmers likewise.
        Assert.Equal(2, Object.FindObjectsOfType<DriftingBox>().Length + stats.CratesCollected);
        Assert.Equal(2, Object.FindObjectsOfType<DriftingPerson>().Length + stats.DriftersPeople);
        // Every Drifter must also be registered as an AI target.
        Assert.Equal(Object.FindObjectsOfType<Drifter>().Length, TargetManager.instance.GetAITargets().Count(t => t is Drifter));

        foreach (var crate in Object.FindObjectsOfType<DriftingBox>())
            for (int tries = 0; tries < 5 && crate; tries++) SailTo(crate.transform.position, 0.2f);
        Assert.Equal(2, stats.CratesCollected);
        // Of the 250 food spilled, at least 190 must reach your boat.
        Assert.True(You.Boat.Inventory.food >= 190);
        // After 40 s no swimmer is left in the water.
        Engine.Step(40);
        Assert.Empty(Object.FindObjectsOfType<DriftingPerson>());
    }

    [Fact]
    public void OpponentsSailLootGoHomeUpgradeAndLeaveWhenDead()
    {
        Round(opponentsMove: true);
        var starts = Opponents.ToDictionary(p => p, p => p.Boat.transform.position);
        Engine.Step(60);
        var alive = Opponents.Where(p => p.Boat != null).ToList();
        Assert.All(alive, p => Assert.NotEqual(starts[p], p.Boat.transform.position));
        Assert.Contains(Opponents, p => p.experience > 0);
        // At least one surviving opponent must have levelled up and have boat stats summing to
        // more than 1508.
        Assert.Contains(Opponents, p => p.GetCurrentLevel > 1 && p.Boat != null && p.Boat.stats.Speed + p.Boat.stats.Capacity + p.Boat.stats.attackDamage > 5 + 1500 + 3);
    }

    [Fact]
    public void AnOpponentChasingAWeakerBoatLootsItOnArrival()
    {
        Round();
        var hunter = Opponents.First();
        var prey = Opponents.Last();
        hunter.Island.Island_Loot = new Loot(5000, 5000);
        prey.Boat.Inventory = new Loot(200, 0);
        prey.Boat.transform.position = hunter.Boat.transform.position + new Vector3(12, 0, 0);
        // Only the hunter is allowed to move, and it is aimed directly at the prey.
        hunter.Boat.controller.MayUpdate = true;
        ((AIPlayer)hunter.Boat.controller).SetFollowing(prey.Boat.gameObject);
        // At most 200 fixed steps, which is 4 s at the default fixedDeltaTime of 0.02, stopping as
        // soon as the prey sinks.
        for (int frame = 0; frame < 200 && !prey.Boat.IsSinking; frame++) Engine.Step(Time.fixedDeltaTime);
        Assert.True(prey.Boat.IsSinking);
        // The hunter takes all 200 food from the prey.
        Assert.Equal(200, hunter.Boat.Inventory.food);
    }

    [Fact]
    public void AGreedyOpponentHeadsHome()
    {
        Round(opponentsMove: true);
        var ai = (AIPlayer)Opponents.First().Boat.controller;
        var boat = ai.GetComponent<Boat>();
        // A full load with no target should send the AI home, where it unloads all 1400 food
        // within 1.5 s and gains over 400 experience.
        boat.Inventory = new Loot(1400, 0);
        ai.target = null;
        Engine.Step(1.5f);
        Assert.Equal(0, boat.Inventory.food);
        Assert.True(Opponents.First().experience > 400);
    }

    [Fact]
    public void ADeadOpponentDropsOutOfTheRanking()
    {
        Round();
        var dead = Opponents.First();
        dead.Die("sunk");
        Engine.Step(0.1f);
        var board = GameUI.instance.leaderBoardPannel;
        Assert.Equal(Settings.Game.MAXPLAYERS - 1, board.livingPlayers);
        // A dead player drops to the last living rank: with 8 players that is 7.
        Assert.Equal(Settings.Game.MAXPLAYERS - 1, board.GetRank(dead));
        // Joins all RowText lines into one string so the dead player's name must appear in none of
        // them.
        Assert.DoesNotContain(dead.playerName, Screen.Split('\n').Where(l => l.StartsWith("RowText")).Aggregate("", string.Concat));
    }

    [Fact]
    public void LevelingUpOffersThreeUpgradesAndThePickAddsItsStats()
    {
        Round();
        var before = You.Boat.stats;
        // 900 food is enough to reach level 2, which shows three UpgradeEffect lines until one is
        // picked.
        You.Island.AddLoot(new Loot(900, 0));
        Assert.Equal(2, You.GetCurrentLevel);
        Assert.Equal(3, Screen.Split('\n').Count(l => l.StartsWith("UpgradeEffect: ")));
        Run("click Upgrade 2");
        var after = You.Boat.stats;
        Assert.True(after.Speed + after.Capacity + after.attackDamage > before.Speed + before.Capacity + before.attackDamage);
        Assert.DoesNotContain("UpgradeEffect", Screen);
        Assert.Equal(1, GeneralManager.Instance.User.stats.LeveledUp);
    }

    [Fact]
    public void TheLastPlayerAliveWinsAndTakesTheUnlockedBoatBackToTheMenu()
    {
        Round();
        You.Island.AddLoot(new Loot(1200, 0));
        // Printed captures console output, where the round reports won_round.
        string printed = Printed(() =>
        {
            foreach (var p in Opponents) p.Die("gone");
            Engine.Step(0.1f);
        });
        Assert.Contains("won_round", printed);
        Assert.Contains("PopUpTitle: Victory", Screen);
        // Closing the Victory popup prints unlocked_Trawler, and the reward screen then shows the
        // 1200 fish.
        Assert.Contains("unlocked_Trawler", Printed(() => Run("click PopUpButton")));
        Assert.Contains("Fish : 1200", Screen);
        Run("click RewardBoat");
        var stats = GeneralManager.Instance.User.stats;
        // One won round out of one played, and the reward boat click sets SkinID to 1.
        Assert.Equal((1, 1, 1), (stats.GamesWon, stats.GamesPlayed, GeneralManager.Instance.User.SkinID));
        Assert.NotNull(Object.FindObjectOfType<MenuSystem>());
    }

    [Fact]
    public void ARoundOfFewerPlayersThanRowsRanksThemAndEnds()
    {
        int players = Settings.Game.MAXPLAYERS;
        // MAXPLAYERS is static, so it is restored in finally for the other tests.
        Settings.Game.MAXPLAYERS = 3;
        try
        {
            Round();
            // With 3 players the third row of the ranking is still filled.
            Assert.Contains("RowText: #3", Screen);
            foreach (var p in Opponents) p.Die("gone");
            Engine.Step(0.1f);
            Assert.Contains("PopUpTitle: Victory", Screen);
        }
        finally
        {
            Settings.Game.MAXPLAYERS = players;
        }
    }

    [Fact]
    public void LosingYourBoatShowsTheLossAndCloseReturnsToTheMenu()
    {
        Round();
        You.Die("sunk");
        Assert.Contains("PopUpTitle: Defeat", Screen);
        Run("click PopUpButton");
        // A defeat offers no reward boat.
        Assert.DoesNotContain("[RewardBoat]", Screen);
        Run("click Close");
        var stats = GeneralManager.Instance.User.stats;
        Assert.Equal((1, 1), (stats.GamesLost, stats.GamesPlayed));
        Assert.NotNull(Object.FindObjectOfType<MenuSystem>());
    }

    [Fact]
    public void EscapeTogglesTheMenuAndTheCamerasFollowZoomAndTurn()
    {
        Round();
        // Escape opens and then closes the menu, and the MenuButton opens it again.
        Run("key Escape");
        Assert.Contains("[Menu]", Screen);
        Run("key Escape");
        Assert.DoesNotContain("[Menu]", Screen);
        Run("click MenuButton");
        Assert.Contains("[Menu]", Screen);

        var cams = MainCamSystem.instance;
        Assert.Same(You.Boat.transform, cams.PortraitCam.Main.Follow);
        Assert.True(cams.PortraitCam.Main.enabled);
        Assert.False(cams.LandscapeCam.Main.enabled);
        You.Boat.Inventory = new Loot(100, 0);
        // Arriving at home switches to the zoomed portrait camera, which looks at the island, and
        // after 2 s the main camera is back.
        You.Boat.OnArival(You.Island, true);
        Assert.True(cams.PortraitCam.Zoomed.enabled);
        Assert.Same(You.Island.transform, cams.PortraitCam.Zoomed.LookAt);
        Engine.Step(2);
        Assert.True(cams.PortraitCam.Main.enabled);

        // With EnableMovementCam set, arriving at another island aims the zoom at its first dock
        // instead of the island.
        ScriptableSettingsContainer.instance.EnableMovementCam = true;
        var island = GameSession.CurrentSession.islandSpawner.islands.Last();
        You.Boat.OnArival(island, true);
        Assert.True(cams.PortraitCam.Zoomed.enabled);
        Assert.Same(island.docks[0].transform, cams.PortraitCam.Zoomed.LookAt);
        Engine.Step(2);
        Assert.True(cams.PortraitCam.Main.enabled);
        try
        {
            // Screen.orientation is static, so it is reset to Portrait in finally; in landscape,
            // the landscape camera takes over within 0.1 s.
            UnityEngine.Screen.orientation = ScreenOrientation.LandscapeRight;
            Engine.Step(0.1f);
            Assert.True(cams.LandscapeCam.Main.enabled);
            Assert.False(cams.PortraitCam.Main.enabled);
        }
        finally
        {
            UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
        }
        Run("click Menu");
        Assert.NotNull(Object.FindObjectOfType<MenuSystem>());
    }
}
