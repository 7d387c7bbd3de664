/*
 * Builds the menu and game scenes in code. Start loads the shared assets, registers Menu and Game
 * as scene builders and loads the menu. Each builder creates objects with Build's helpers, links
 * their fields to each other and to Content, and wires buttons through Press to the components'
 * methods. Several lists get one template child as the first child of a container, such as a
 * requirement row, a leaderboard row, a boat entry or an upgrade option. That is the layout
 * Extensions.GetProtoType hides and InstantiatePrototype copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// The editor's two scenes, as their scene files would build them: objects created and their
    /// fields set, buttons wired to the scripts' methods, in the order they wake.
    /// </summary>
    public static class World
    {
        /// <summary>Builds the assets, registers scene 0 (menu) and 1 (game) and loads the menu.</summary>
        public static void Start()
        {
            // Content.Load runs before any scene is registered or loaded, because both builders
            // read its static fields.
            Content.Load();
            Engine.RegisterScene(Scenes.MENU, Menu);
            Engine.RegisterScene(Scenes.GAME, Game);
            // Only the menu is loaded here; the Game builder runs when the engine loads that
            // scene.
            Engine.LoadScene(Scenes.MENU);
        }

        static WaitUI LoadingScreen(GameObject parent)
        {
            // The screen is created inactive and stays hidden until the Play button turns it on.
            var wait = Add<WaitUI>("LoadingScreen", parent, false);
            wait.icon = Add<Image>("HintImage", wait.gameObject);
            wait.textLbl = Label("Hint", wait.gameObject);
            wait.loadingText = Label("LoadingText", wait.gameObject);
            // The hint images are the same list object as Content.Hints, not a copy.
            wait.images = Content.Hints;
            wait.text = new List<string> { "Drag to steer your boat.", "Ram weaker boats to sink them.", "Bring loot home to grow." };
            wait.loadingStrings = new List<string> { "Loading.", "Loading..", "Loading..." };
            return wait;
        }

        public static void Menu()
        {
            var camRoot = Make("MenuCams");
            var cams = camRoot.AddComponent<MenuCamSystem>();
            // One virtual camera for each CamState value, named after it, such as "boatCam", with
            // the bindings in enum order.
            cams.cams = Enum.GetValues<CamState>()
                .Select(state => new CamStateBinding { state = state, cam = Add<CinemachineVirtualCamera>(state + "Cam", camRoot) }).ToList();
            cams.StartState = CamState.menu;

            // The boat and archipelago previews are placed 20 units apart along x, both 10 units
            // forward.
            var boatPreview = Make("BoatPreview", at: new Vector3(0, 0, 10)).AddComponent<BoatPreview>();
            var archipelagoPreview = Make("ArchipelagoPreview", at: new Vector3(20, 0, 10)).AddComponent<ArchipelagoPreview>();

            var canvas = Make("Canvas");
            var loading = LoadingScreen(canvas);
            var menu = Add<MenuSystem>("MainMenu", canvas);
            menu.playerName = Add<InputField>("PlayerName", menu.gameObject);

            // The settings panel keeps its two labels, and four buttons call its Quality, Audio,
            // Tutorial and Hide methods.
            var settings = Add<settingsSetter>("SettingsPanel", canvas);
            settings.QualityText = Label("QualityText", settings.gameObject);
            settings.AudioText = Label("AudioText", settings.gameObject);
            Press("Quality", settings.gameObject, settings.OnQuality);
            Press("Audio", settings.gameObject, settings.OnAudio);
            Press("Tutorial", settings.gameObject, settings.OnTutorial);
            Press("Close", settings.gameObject, settings.Hide);
            menu.settings = settings;

            // The social bar's three buttons call its OnInsta, OnTwitter and onTwitch handlers,
            // and its three site fields are set as strings.
            var social = Add<SocialMediaBar>("Social", canvas);
            social.instaSite = "https://instagram.example/boats";
            social.twitterSite = "https://twitter.example/boats";
            social.twitchSite = "https://twitch.example/boats";
            Press("Instagram", social.gameObject, social.OnInsta);
            Press("Twitter", social.gameObject, social.OnTwitter);
            Press("Twitch", social.gameObject, social.onTwitch);

            var custom = Add<CustomizationMenu>("Customization", canvas);
            custom.bpc = Content.Boats;
            custom.apc = Content.Archipelagos;
            custom.camsystem = cams;
            custom.bp = boatPreview;
            custom.ap = archipelagoPreview;
            custom.Topic = Label("Topic", custom.gameObject);
            // The two topics pair the names "Boats" and "Archipelagos" with the boat and
            // archipelago camera states.
            custom.Toppics = new List<TopicCamBinding>
            {
                new TopicCamBinding { TopicName = "Boats", camstate = CamState.boat },
                new TopicCamBinding { TopicName = "Archipelagos", camstate = CamState.archipelago },
            };
            custom.SwitcherButtons = Make("Switchers", custom);
            // The left and right arrows pass -1 and +1 to SwitchTopic; Previous and Next pass the
            // same values to SwitchSelection.
            Press("TopicLeft", custom.SwitcherButtons, () => custom.SwitchTopic(-1));
            Press("TopicRight", custom.SwitcherButtons, () => custom.SwitchTopic(1));
            Press("Previous", custom.SwitcherButtons, () => custom.SwitchSelection(-1));
            Press("Next", custom.SwitcherButtons, () => custom.SwitchSelection(1));
            Press("Close", custom.gameObject, custom.Hide);

            var details = Add<UnlockDetailDisplay>("UnlockDetails", custom.gameObject);
            details.ObjectName = Label("ObjectName", details.gameObject);
            // Selected and Locked are labels with those texts; the display stores their
            // GameObjects, not the Text components.
            details.Selected = Label("Selected", details.gameObject, "Selected").gameObject;
            details.lockedIcon = Label("Locked", details.gameObject, "Locked").gameObject;
            details.SelectSkinButton = Make("SelectArea", details);
            Press("Select", details.SelectSkinButton, details.OneSelect);
            details.RequirementsList = Make("Requirements", details);
            details.requirmentNodeContainer = Make("RequirementRows", details.RequirementsList).transform;
            // One requirement row, with a name label, a values label and a fill bar, is the first
            // child of the rows container.
            var row = Add<UnlockRequirements>("Requirement", details.requirmentNodeContainer.gameObject);
            row.Description = Label("RequirementName", row.gameObject);
            row.Values = Label("RequirementValues", row.gameObject);
            row.fillBar = Add<Slider>("RequirementBar", row.gameObject);
            details.CustomizationMenu = custom;
            details.BlackSkin = Content.BlackSkin;
            // The chained assignment gives the customization menu and both previews the same
            // UnlockDetailDisplay.
            custom.previewer = boatPreview.udp = archipelagoPreview.udd = details;

            var slider = Add<ContentSlider>("BoatSlider", canvas);
            slider.prototypeContainer = Make("BoatEntries", slider).transform;
            // A single BoatEntry image is the first child of the entries container and serves as
            // the boat row template.
            Add<Image>("BoatEntry", slider.prototypeContainer.gameObject);
            slider.slider = Add<Slider>("BoatScroll", slider.gameObject);
            // Each change to the scroll slider's value calls the content slider's OnSlider.
            slider.slider.onValueChanged.AddListener(slider.OnSlider);
            slider._bpc = Content.Boats;

            menu.customizationMenu = custom;
            // The loading screen is turned on before PlayGame runs, because listeners fire in the
            // order Press added them.
            Press("Play", menu.gameObject, () => loading.gameObject.SetActive(true), menu.PlayGame);
            Press("Customize", menu.gameObject, custom.Show);
            Press("Settings", menu.gameObject, settings.Show);
            Press("Exit", menu.gameObject, menu.OnExit);
        }

        public static void Game()
        {
            // A single settings component passes each Content asset to the game scene.
            var settings = Make("Settings").AddComponent<ScriptableSettingsContainer>();
            settings.islandLevels = Content.IslandLevels;
            settings.playerLevelSettings = Content.PlayerLevels;
            settings.AIProfiles = Content.AIProfiles;
            settings.Archipelagos = Content.Archipelagos;
            settings.boatProfiles = Content.Boats;
            settings.Upgrades = Content.Upgrades;
            settings.tutorials = Content.Tutorials;
            settings.Messages = Content.Messages;

            Make("TargetManager").AddComponent<TargetManager>();
            Make("Pool").AddComponent<Pool>();

            var camRoot = Make("Cameras");
            var cams = camRoot.AddComponent<MainCamSystem>();
            // Pair makes a main and a zoomed virtual camera under Cameras, named like
            // "LandscapeCam" and "LandscapeZoomCam".
            CamDuo Pair(string name) => new CamDuo
            {
                Main = Add<CinemachineVirtualCamera>(name + "Cam", camRoot),
                Zoomed = Add<CinemachineVirtualCamera>(name + "ZoomCam", camRoot),
            };
            cams.LandscapeCam = Pair("Landscape");
            cams.PortraitCam = Pair("Portrait");

            var ui = Make("GameUI").AddComponent<GameUI>();
            // The GameUI object is also the canvas root that the panels below are parented to.
            var canvas = ui.gameObject;
            ui.loadingScreen = LoadingScreen(canvas);

            var board = ui.leaderBoardPannel = Add<LeaderBoardPanel>("Leaderboard", canvas);
            board.Leader = new Color(1, 0.8f, 0);
            board.container = Make("Rows", board).transform;
            // The template row is the only child of the rows container and holds an Outline, a
            // RowText label and a "(quit)" label.
            var row = Make("Row", board.container);
            row.AddComponent<Outline>();
            Label("RowText", row);
            Label("Quit", row, "(quit)");

            var tutorials = ui.TutorialSystem = Add<TutorialSystem>("TutorialScreens", canvas);
            tutorials.TutorialScreens = new List<GameObject>();
            string[] screens = { "Drag anywhere to steer. Sail into islands to loot them.", "Bring loot home to grow. Ram weaker boats to sink them." };
            // One screen per string, in array order, each with its text and a GotIt button that
            // calls OnTutorialClose; the list keeps that order.
            foreach (var text in screens)
            {
                var screen = Make("TutorialScreen", tutorials);
                Label("TutorialScreenText", screen, text);
                Press("GotIt", screen, tutorials.OnTutorialClose);
                tutorials.TutorialScreens.Add(screen);
            }

            var display = ui.TutorialDisplay = Add<TutorialDisplay>("TutorialDisplay", canvas);
            display.Title = Label("TutorialTitle", display.gameObject);
            // Press is given no calls here, so this button has no listeners; the pop-up button
            // below is built the same way.
            display.closebutton = Press("TutorialNext", display.gameObject);
            display.ButtonText = Label("TutorialButtonText", display.gameObject, "Next");
            display.ContentWithImage = Make("ContentWithImage", display);
            display.spriteholder = Add<Image>("TutorialImage", display.ContentWithImage);
            // There are two TutorialText labels, one in the layout with an image and one in the
            // text-only layout.
            Label("TutorialText", display.ContentWithImage);
            display.Content = Make("Content", display);
            Label("TutorialText", display.Content);

            var menu = ui.ingameMenu = Add<InGameMenuSystem>("InGameMenu", canvas);
            Press("Menu", menu.gameObject, ui.OnMenu);
            Press("Exit", menu.gameObject, ui.OnExit);

            var score = ui.scorePanel = Add<ScoreDisplay>("Score", canvas);
            score.fish = Label("Fish", score.gameObject);
            score.people = Label("People", score.gameObject);
            score.slider = Add<LevelSlider>("LevelBar", score.gameObject);
            score.slider.Lbl_level = Label("Level", score.slider.gameObject);
            score.slider.Lbl_percentage = Label("Percentage", score.slider.gameObject);
            score.slider.Img_Fillbar = Add<Image>("LevelFill", score.slider.gameObject);

            var upgrades = ui.UpgragePanel = Add<UpgradePanel>("Upgrades", canvas);
            // The upgrade panel has its own Canvas, so Commands hides its options from click and
            // screen whenever that canvas is disabled.
            upgrades.myCANVAS = upgrades.gameObject.AddComponent<Canvas>();
            upgrades.PrototypeContainer = Make("UpgradeOptions", upgrades).transform;
            // The Upgrade option template is the first child of the options container, and its
            // Button calls HandleClick on the same object.
            var option = Add<Upgrade>("Upgrade", upgrades.PrototypeContainer.gameObject);
            option.icon = Add<Image>("UpgradeIcon", option.gameObject);
            option.effectText = Label("UpgradeEffect", option.gameObject);
            option.gameObject.AddComponent<Button>().onClick.AddListener(option.HandleClick);

            var reward = ui.Reward = Add<RewardView>("Reward", canvas);
            reward.scoretext = Label("Summary", reward.gameObject);
            reward.UnlockContainer = Make("Unlocks", reward).transform;
            // The reward boat template is the first child of the unlocks container, with its own
            // Button and a boat image.
            var item = Add<RewardItem>("RewardBoat", reward.UnlockContainer.gameObject);
            item.button = item.gameObject.AddComponent<Button>();
            item.BoatImage = Add<Image>("RewardBoatImage", item.gameObject);
            Press("Close", reward.gameObject, reward.OnClose);

            ui.MoveMentAnim = Label("MovementHint", canvas, "Drag to steer your boat").gameObject;
            // The pop-up is created inactive; its title, message and button text labels are filled
            // in later.
            var popUp = ui.PopUPWindow = Add<PopUpWindow>("PopUp", canvas, false);
            popUp.Title = Label("PopUpTitle", popUp.gameObject);
            popUp.Message = Label("PopUpMessage", popUp.gameObject);
            popUp.ButtonText = Label("PopUpButtonText", popUp.gameObject);
            popUp.button = Press("PopUpButton", popUp.gameObject);
            // The MenuButton sits directly on the canvas root, outside the in-game menu panel.
            Press("MenuButton", canvas, ui.OnMenuButton);

            var islands = Make("Islands").AddComponent<IslandSpawner>();
            // The NavMeshSurface sits on the Islands object itself and is the only entry in nms.
            islands.nms = new List<NavMeshSurface> { islands.gameObject.AddComponent<NavMeshSurface>() };
            // The chained assignment gives the leaderboard the same PlayerSpawner that is
            // configured below.
            var players = board.ps = Make("Players").AddComponent<PlayerSpawner>();
            players.BoatPrototype = Content.Boat;
            players.playerNames = Content.PlayerNames;
            players.PlayerColors = Content.PlayerColors;
            players.PlayerLogos = Content.PlayerLogos;

            // The session is created last, after the island and player spawners it references.
            var session = Make("GameSession").AddComponent<GameSession>();
            session.islandSpawner = islands;
            session.playerSpawner = players;
        }
    }
}
