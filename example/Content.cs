/*
 * Builds the assets and prefabs for both scenes and keeps them in static fields that the World
 * scene builders copy into scene components, so Load has to run before any scene is built. Load
 * calls small factory helpers. Each helper makes a named asset through Build.Asset or a prefab
 * through Engine.Prefab, then fills its fields with fixed values and with new named sprites,
 * materials and clips. The player name, colour and logo lists are filled when the class is
 * initialized, without Load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// The editor's assets and prefabs, built once: plainest working values and blank placeholder
    /// art (named empty sprites, materials and clips).
    /// </summary>
    public static class Content
    {
        public static IslandLevels IslandLevels;
        public static PlayerLevelSettings PlayerLevels;
        public static AIProfileContainer AIProfiles;
        public static ArchipelagoProfileContainer Archipelagos;
        public static BoatProfileContainer Boats;
        public static UpgradeProfileContainer Upgrades;
        public static TutorialSettings Tutorials;
        public static MessageTemplateContainer Messages;
        public static GameObject Boat;
        public static Material BlackSkin = new Material("BlackSkin");
        public static List<string> PlayerNames = new List<string> { "Anna", "Bram", "Cato", "Dirk", "Eva", "Floor", "Gijs", "Hugo" };
        /// <summary>
        /// Eight colours whose red rises and green falls in eighths, with blue fixed at 0.5; for i
        /// = 2 this gives (0.25, 0.75, 0.5).
        /// </summary>
        public static List<Color> PlayerColors = Enumerable.Range(0, 8).Select(i => new Color(i / 8f, 1 - i / 8f, 0.5f)).ToList();
        /// <summary>
        /// Eight materials named Logo0 to Logo7, one for each entry of the name and colour lists.
        /// </summary>
        public static List<Material> PlayerLogos = Enumerable.Range(0, 8).Select(i => new Material("Logo" + i)).ToList();
        public static List<Sprite> Hints = new List<Sprite> { new Sprite("HintSail"), new Sprite("HintLoot") };
        /// <summary>
        /// Load sets this before it builds anything, so a second call returns at once and the asset
        /// instances it already made stay in place.
        /// </summary>
        static bool built;

        public static void Load()
        {
            if (built) return;
            built = true;
            IslandLevels = Asset<IslandLevels>("IslandLevel Settings");
            IslandLevels.person = Villager();
            IslandLevels.PeopleThresholds = new List<int> { 0, 300, 800 };
            IslandLevels.FoodThresholds = new List<int> { 0, 300, 800 };

            PlayerLevels = Asset<PlayerLevelSettings>("PlayerLevelSettings");
            PlayerLevels.Thresholds = new List<float> { 0, 200, 600, 1200, 2000 };

            AIProfiles = Asset<AIProfileContainer>("AI Container");
            AIProfiles.profiles = new List<AICharacteristics> { AI("Trader", 0.3f, 0.5f), AI("Raider", 0.6f, 2f) };

            // One Surroundings prefab, one island prefab and one fish prefab are built here, and
            // both archipelagos below share them.
            var surroundings = Engine.Prefab("Surroundings");
            surroundings.AddComponent<SurroundingsConfigurator>();
            var island = Island();
            var fish = Fish();
            Archipelagos = Asset<ArchipelagoProfileContainer>("Argipelago Container");
            // The two archipelagos differ in their unlock requirements: Green Isles gets an empty
            // Statistics and Far Reef one with GamesPlayed 3.
            Archipelagos.profiles = new List<Archipelago>
            {
                Archipelago("Green Isles", new Statistics(), island, fish, surroundings),
                Archipelago("Far Reef", new Statistics { GamesPlayed = 3 }, island, fish, surroundings),
            };

            Boats = Asset<BoatProfileContainer>("Boat Container");
            // The skins differ in the same way: the Trawler's requirements carry FishCollected
            // 1000 and the Dinghy's are empty.
            Boats.profiles = new List<BoatProfile> { Skin("Dinghy", new Statistics()), Skin("Trawler", new Statistics { FishCollected = 1000 }) };
            Boat = BoatPrefab();

            Upgrades = Asset<UpgradeProfileContainer>("Upgrade Container");
            Upgrades.profiles = new List<UpgradeProfile>
            {
                Upgrade("Sails", new BoatStats { Speed = 1 }),
                Upgrade("Hold", new BoatStats { Capacity = 500 }),
                Upgrade("Ram", new BoatStats { attackDamage = 1, attackRange = 2 }),
            };

            Tutorials = Asset<TutorialSettings>("Tutorial Settings");
            string[] pages =
            {
                "Drag anywhere to steer your boat. Sail away from home.",
                "Sail into another island to loot its people.",
                "Bring the loot home: sail into your own island.",
                "Sail into a fish school to fill your hold with food.",
                "Bring the food home.",
                "Two weak boats are near. Ram one to sink it.",
                "Watch out: a strong boat comes for the other one.",
                "Bring home loot until you are stronger than it.",
                "Now ram the strong boat and sink it.",
            };
            // Select's zero-based index gives the tags Step1 to Step9, so each tag number is one
            // more than the page's position in the list.
            Tutorials.sprites = pages.Select((line, i) => Page("Step" + (i + 1), line)).ToList();
            Tutorials.SpecialEvents = new List<SpriteContainer> { Page("LEVEL_UP", "Level up! Pick an upgrade for your boat.") };

            Messages = Asset<MessageTemplateContainer>("Message");
            Messages.Win = new List<TemplateMessage> { Message("Victory", "You rule the archipelago!", "Collect") };
            Messages.Lose = new List<TemplateMessage> { Message("Defeat", "Your people are gone. Better luck next time.", "Continue") };
        }

        static AICharacteristics AI(string name, float greed, float anger)
        {
            var ai = Asset<AICharacteristics>(name);
            ai.Greed = greed;
            ai.Anger = anger;
            return ai;
        }

        static Archipelago Archipelago(string name, Statistics requirements, GameObject island, GameObject fish, GameObject box)
        {
            // The name becomes the asset name, the Name field, the music clip's name with " music"
            // added and the preview sprite's name.
            var a = Asset<Archipelago>(name);
            a.Name = name;
            a.Islands = new List<GameObject> { island };
            a.FishSpots = new List<GameObject> { fish };
            a.islandMusic = new AudioClip(name + " music");
            // Every archipelago gets the same layout settings: radius 3, islandRatio 0.5 and
            // Density 30.
            a.Settings = new ArchipelagoSettings { radius = 3, islandRatio = 0.5f, Density = 30 };
            a.UnlockRquirements = requirements;
            a.preview = new Sprite(name);
            a.Box = box;
            return a;
        }

        static BoatProfile Skin(string name, Statistics requirements)
        {
            var skin = Asset<BoatProfile>(name);
            skin.BoatDescription = name;
            skin.image = new Sprite(name);
            skin.UnlockRequirements = requirements;
            // Each skin gets its own model prefab, named after the skin plus " Model", with a
            // renderer whose material has the skin's name.
            skin.BoatPrefab = Engine.Prefab(name + " Model");
            skin.BoatPrefab.AddComponent<Renderer>().material = new Material(name);
            return skin;
        }

        static UpgradeProfile Upgrade(string name, BoatStats stats)
        {
            var upgrade = Asset<UpgradeProfile>(name);
            upgrade.Name = name;
            upgrade.icon = new Sprite(name);
            upgrade.stats = stats;
            return upgrade;
        }

        /// <summary>
        /// A page holds one text line and one sprite slot set to null, so its lines and sprites
        /// lists have the same length.
        /// </summary>
        static SpriteContainer Page(string tag, string line) =>
            new SpriteContainer { NameTag = tag, lines = new List<string> { line }, sprites = new List<Sprite> { null } };

        static TemplateMessage Message(string title, string message, string button)
        {
            var m = Asset<TemplateMessage>(title);
            m.Title = title;
            m.Message = message;
            m.ButtonText = button;
            return m;
        }

        static GameObject Villager()
        {
            var villager = Engine.Prefab("Villager");
            villager.AddComponent<Animator>();
            // The Person component's meshes field points at a child named VillagerModel inside the
            // villager prefab.
            villager.AddComponent<Person>().meshes = Make("VillagerModel", villager);
            return villager;
        }

        static GameObject Fish()
        {
            var fish = Engine.Prefab("Fish");
            fish.AddComponent<SphereCollider>().radius = 1.5f;
            fish.AddComponent<Fish>();
            return fish;
        }

        /// <summary>
        /// Returns the GameObject of a new child that holds a PlayableDirector; the dock, gate and
        /// food-hut animation fields store this object.
        /// </summary>
        static GameObject Timeline(string name, GameObject parent) => Add<PlayableDirector>(name, parent).gameObject;

        static GameObject Island()
        {
            var go = Engine.Prefab("Island");
            go.AddComponent<SphereCollider>().radius = 4;
            var island = go.AddComponent<Island>();
            // IslandVisuals is looked up, not added, so it must already be on the object once
            // Island is added; its houses list must also exist, because the loop below appends to
            // it.
            var visuals = go.GetComponent<IslandVisuals>();
            // The boat node sits 6 units behind the island centre, in local space.
            island.BoatNode = Make("BoatNode", go, at: new Vector3(0, 0, -6)).transform;
            island.TargetParent = Make("Targets", go).transform;
            // Four targets in a zigzag at height 0.5: x runs -1.5, -0.5, 0.5, 1.5, and z from i %
            // 2 - 0.5 alternates -0.5 and 0.5.
            for (int i = 0; i < 4; i++) Make("Target" + i, island.TargetParent, at: new Vector3(i - 1.5f, 0.5f, i % 2 - 0.5f));

            var dock = Add<Dock>("Dock", go);
            dock.transform.localPosition = new Vector3(0, 0, 5);
            // The dock sits 5 units forward, and its two docking nodes lie one unit to each side
            // and one unit further out in the dock's own space.
            dock.DockingNodes = new[] { Make("DockNode1", dock, at: new Vector3(1, 0, 1)).transform, Make("DockNode2", dock, at: new Vector3(-1, 0, 1)).transform };
            dock.CharacterNode = Make("CharacterNode", dock).transform;
            dock.playeable = Timeline("DockTimeline", dock.gameObject);
            dock.swimmer = Add<Swimmer>("DockSwimmer", dock.gameObject);
            // The swimmer's Animator goes on the swimmer's own object, and the same reference is
            // stored in its anim field.
            dock.swimmer.anim = dock.swimmer.gameObject.AddComponent<Animator>();

            for (int i = 0; i < 5; i++)
            {
                // Five house slots are made, each with House, Hut and Tent children, and they are
                // added to the visuals in the order they are created.
                var house = Add<HouseLevels>("House" + i, go);
                house.House = Make("House", house);
                house.Hut = Make("Hut", house);
                house.Tent = Make("Tent", house);
                visuals.houses.Add(house);
            }
            visuals.IslandIndicatiors = Add<TargetIndicators>("Indicators", go);
            visuals.IslandIndicatiors.HomeTarget = Make("HomeTarget", visuals.IslandIndicatiors);
            visuals.IslandIndicatiors.OtherTarget = Make("OtherTarget", visuals.IslandIndicatiors);
            var tag = Add<PlayerTag>("PlayerTag", go);
            tag.Label = tag.gameObject.AddComponent<Text>();
            var gate = Add<SecurityGate>("SecurityGate", go);
            gate.AnimObject = Timeline("GateTimeline", gate.gameObject);
            var hut = Add<FoodHut>("FoodHut", go);
            hut.AnimObject = Timeline("HutTimeline", hut.gameObject);
            return go;
        }

        static GameObject Drifter<T>(string name) where T : Drifter
        {
            var go = Engine.Prefab(name);
            go.AddComponent<T>();
            // As with the island, the SphereCollider is looked up rather than added, so the prefab
            // or the T component must already supply one; its radius is set to 0.5.
            go.GetComponent<SphereCollider>().radius = 0.5f;
            Make(name + "Model", go);
            return go;
        }

        static GameObject Pointer(string name)
        {
            var go = Engine.Prefab(name);
            go.AddComponent<Renderer>();
            // The Renderer is added before Pointer; the pointer then gets three materials named
            // for island, fish and enemy targets.
            var pointer = go.AddComponent<Pointer>();
            pointer.islandMat = new Material("IslandPointer");
            pointer.FishMat = new Material("FishPointer");
            pointer.EnemyMat = new Material("EnemyPointer");
            return go;
        }

        static GameObject BoatPrefab()
        {
            var go = Engine.Prefab("Boat");
            go.AddComponent<SphereCollider>().radius = 1;
            go.AddComponent<AudioSource>();
            var pointers = go.AddComponent<PointerSystem>();
            // The three pointers are separate prefabs that the PointerSystem references, not
            // children of the boat.
            pointers.HomePointer = Pointer("HomePointer");
            pointers.TargetPointer = Pointer("TargetPointer");
            pointers.EnemyPointer = Pointer("EnemyPointer");
            var boat = go.AddComponent<Boat>();
            // The crate and the swimmer are separate prefabs built from Drifter; the boat
            // references them but does not parent them.
            boat.Crate = Drifter<DriftingBox>("Crate");
            boat.Person = Drifter<DriftingPerson>("Swimmer");
            // The Animator is added to the swimmer prefab's root and stored on its DriftingPerson.
            boat.Person.GetComponent<DriftingPerson>().Anim = boat.Person.AddComponent<Animator>();
            boat.LevelUPContainer = Make("LevelUp", go);
            Add<ParticleSystem>("Sparkles", boat.LevelUPContainer);
            // The DangerSign renderer is a child of DangerMarker, 3 units above the boat; the boat
            // also gets a Danger and a Safe material.
            boat.DangerIDRederer = Add<Renderer>("DangerSign", Make("DangerMarker", go, at: new Vector3(0, 3, 0)));
            boat.Danger = new Material("Danger");
            boat.Save = new Material("Safe");
            boat.boatUI = Add<BoatUI>("CargoBars", go);
            // The cargo bars have their own Canvas, so Commands treats both sliders as hidden
            // whenever that canvas is disabled.
            boat.boatUI.canvas = boat.boatUI.gameObject.AddComponent<Canvas>();
            boat.boatUI.FishSlider = Add<Slider>("FishBar", boat.boatUI.gameObject);
            boat.boatUI.PeopleSlider = Add<Slider>("PeopleBar", boat.boatUI.gameObject);
            return go;
        }
    }
}
