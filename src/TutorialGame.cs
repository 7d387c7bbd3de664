/*
 * Runs the tutorial as a queue of TutorialSteps, each pairing a setup action with a goal check.
 * Init fills the queue and hides the score and leaderboard panels. FixedUpdate then activates the
 * first queued step and polls its goal every physics tick. On success it logs the step tag, runs
 * its Clear action and clears currentStep, so the next tick starts the following step. The steps
 * share state through fields: SetUpMovement must run first because it picks thePlayer and
 * playerBoat, and SetUpInitCombat fills the opponent fields that the later combat steps read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Galnovo.Events;

public class TutorialGame : MonoBehaviour
{
    [SerializeField]
    public TutorialStep currentStep;
    public List<TutorialStep> steps = new List<TutorialStep>();

    bool Initialized;
    public bool overideTestStep;

    public TutorialDisplay display;

    Vector3 startPosition;

    Player thePlayer;
    Boat playerBoat;
    private bool CollectedFish;
    private List<Player> weakPlayers;
    private Player boatOne, boatTwo, OpponentStrong;
    private Player currentTarget;
    bool NeedsToCollectFish = true;

    bool prepNextStep = true;

    public void Awake()
    {
    }

    public void FixedUpdate()
    {
        // Nothing runs until Init has queued the steps.
        if (!Initialized) return;

        if (currentStep == null)
        {
            if (steps.Count > 0)
            {
                // ActivateStep sets currentStep before the Remove, so the activated step is the
                // one that leaves the queue.
                ActivateStep(steps.First());
                steps.Remove(currentStep);
            }
        }
        else
        {
            if (currentStep.Goal())
            {
                CompleteStep();
            }
        }
    }

    void ActivateStep(TutorialStep ts)
    {
        currentStep = ts;
        // SetUp runs before the display shows the step.
        ts.SetUp();
        display.Display(ts);
    }

    void CompleteStep()
    {
        Singleton<EventLogger>.Instance.Log(currentStep.tutorialTag);
        currentStep.Clear?.Invoke();
        currentStep = null;
    }

    public void Init(TutorialDisplay tutDisplay)
    {
        display = tutDisplay;
        GameUI.instance.scorePanel.gameObject.SetActive(false);
        GameUI.instance.leaderBoardPannel.gameObject.SetActive(false);

        // Needs at least nine tutorial sprite containers. The bring-back pair is queued twice,
        // after the island raid and after the fish step, and only the last step has a Clear
        // action.
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[0], SetUpMovement, CheckMovement));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[1], SetUpLootingPeople, CheckLootingIsland));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[2], SetUpBringBack, CheckBringBack));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[3], SetUpLootingFish, CheckLootingFish));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[4], SetUpBringBack, CheckBringBack));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[5], SetUpInitCombat, CheckInitCombat));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[6], SetUpCombat, CheckCombat));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[7], SetupGetStronger, CheckGotStronger));
        steps.Add(new TutorialStep(ScriptableSettingsContainer.instance.tutorials.sprites[8], SetupSinkBig, checkSinkBig, FinishedTutotorial));

        Initialized = true;
    }

    public void SetUpMovement()
    {
        GameSession.CurrentSession.playerSpawner.players.ForEach(player =>
        {
            // The player steering with BoatClicker becomes the tutorial player with 1000 lives;
            // every other boat is frozen and hidden until a later step brings it back.
            if (player.Boat.controller is BoatClicker)
            {
                thePlayer = player;
                playerBoat = player.Boat;
                player.Lives = 1000;

                startPosition = playerBoat.transform.position;
                player.Boat.controller.MayUpdate = true;
            }
            else
            {
                player.Boat.controller.MayUpdate = false;
                player.Boat.gameObject.SetActive(false);
            }
        });
    }

    public bool CheckMovement()
    {
        // overideTestStep skips the current check once and then resets.
        if (overideTestStep)
        {
            overideTestStep = false;
            return true;
        }
        // Passes once the boat is more than 5 units from where it started.
        return (Vector3.Distance(startPosition, playerBoat.transform.position) > 5);
    }
    public void SetUpLootingPeople()
    {
        GameSession.CurrentSession.islandSpawner.islands.ForEach(island =>
        {
            island.Island_Loot = new Loot(1, 250);
            island.PauseDecay = true;
        });
        // Sorted by distance to the player's boat, index 0 is the player and index 1 the nearest
        // other player. At least two players must exist.
        var nearest = GameSession.CurrentSession.playerSpawner.players.OrderBy(player => Vector3.Distance(playerBoat.transform.position, player.Boat.transform.position)).ToList();
        nearest[1].Die("becuase you nearest");
    }

    public bool CheckLootingIsland()
    {
        if (overideTestStep)
        {
            overideTestStep = false;
            return true;
        }
        // Docking anywhere other than home counts as having raided an island.
        if (playerBoat.IsDocked && playerBoat.DockedAt != playerBoat.homeLocation) return true;
        else return false;
    }
    public void SetUpBringBack()
    {
    }

    public bool CheckBringBack()
    {
        return playerBoat.DockedAt == playerBoat.homeLocation;
    }
    public void SetUpLootingFish()
    {
        GameUI.instance.scorePanel.gameObject.SetActive(true);
        // Setting OnFishCollected to null drops every subscriber, so after the first fish this
        // handler removes itself along with any others.
        playerBoat.OnFishCollected += () =>
        {
            CollectedFish = true;
            playerBoat.OnFishCollected = null;
        };
    }

    public bool CheckLootingFish()
    {
        return CollectedFish;

    }
    public void SetUpInitCombat()
    {
        // Needs at least three AI players with boats: the first becomes the strong opponent and
        // the next two the weak targets.
        weakPlayers = new List<Player>(GameSession.CurrentSession.playerSpawner.players.Where(item => item.Boat != null && item.Boat.controller is AIPlayer));
        OpponentStrong = weakPlayers[0];
        weakPlayers.Remove(OpponentStrong);

        boatOne = weakPlayers.First();
        weakPlayers.Remove(boatOne);
        boatTwo = weakPlayers.First();
        weakPlayers.Remove(boatTwo);

        // The weak boats are placed on the two points of the TutorialNode nearest the player,
        // given 250 food and 250 people, and their home islands stop decaying. First throws if no
        // TutorialNode exists.
        TutorialNode tn = FindObjectsOfType<TutorialNode>().OrderBy(item => Vector3.Distance(playerBoat.transform.position, item.transform.position)).First();

        boatOne.Boat.transform.position = tn.node1.position;
        boatOne.Boat.gameObject.SetActive(true);


        boatTwo.Boat.transform.position = tn.node2.position;
        boatTwo.Boat.gameObject.SetActive(true);

        boatOne.Boat.Inventory = new Loot(250, 250);
        boatOne.Island.PauseDecay = true;
        boatTwo.Boat.Inventory = new Loot(250, 250);
        boatTwo.Island.PauseDecay = true;
    }

    public bool CheckInitCombat()
    {
        // This fires once either weak boat reports IsSinking. The player is then frozen, and the
        // strong opponent is sent after whichever weak boat is still in play.
        if (boatOne.Boat.IsSinking || boatTwo.Boat.IsSinking)
        {
            playerBoat.controller.MayUpdate = false;
            // boatTwo is targeted only when boatOne has both quit and is sinking; otherwise
            // boatOne stays the target, re-chosen every tick.
            if (boatOne.HasQuit && boatOne.Boat.IsSinking)
            {
                currentTarget = boatTwo;
            }
            else
            {
                currentTarget = boatOne;
            }

            // This check runs every tick, so prepNextStep keeps the strong opponent's placement,
            // speed boost and loot grant to a single pass.
            if (prepNextStep)
            {
                prepNextStep = false;

                OpponentStrong.Boat.transform.position = OpponentStrong.Island.GetNearestFreeDock(currentTarget.Boat.transform.position).transform.position;
                OpponentStrong.Boat.gameObject.SetActive(true);
                OpponentStrong.Boat.stats.Speed += 3;
                // The strong island gets the player's home stock plus a fixed bonus: a home at 100
                // food and 200 people gives 850 and 750.
                OpponentStrong.Island.AddLoot(new Loot(playerBoat.homeLocation.Island_Loot.food + 750, playerBoat.homeLocation.Island_Loot.people + 550));
                OpponentStrong.Boat.controller.ForceMovement(currentTarget.Boat.transform.position);
            }
        }

        // The step ends as soon as either weak player has quit, whichever one is the target.
        if (boatOne.HasQuit || boatTwo.HasQuit) return true;
        else return false;

    }

    public void SetUpCombat()
    {
        playerBoat.controller.MayUpdate = false;
        GameUI.instance.leaderBoardPannel.gameObject.SetActive(true);
    }

    public bool CheckCombat()
    {
        return currentTarget.HasQuit;
    }

    public void SetupGetStronger()
    {
        // Subscribed here and removed in ShowLevelup, so only the first level-up shows the popup.
        thePlayer.OnLevelUP += ShowLevelup;

        playerBoat.controller.MayUpdate = true;
    }

    public bool CheckGotStronger()
    {
        // Requires a strictly higher boat level than the strong opponent's.
        return playerBoat.level > OpponentStrong.Boat.level;
    }

    public void ShowLevelup()
    {
        thePlayer.OnLevelUP -= ShowLevelup;
        // This display step has no setup or goal and is not queued, so it does not hold up
        // progression. First throws if no LEVEL_UP event exists.
        display.Display(new TutorialStep(
            ScriptableSettingsContainer.instance.tutorials.SpecialEvents.Where(item => item.NameTag == "LEVEL_UP").First()
            , null, null, null));
    }

    public void SetupSinkBig()
    {
        playerBoat.controller.MayUpdate = true;
    }

    public bool checkSinkBig()
    {
        return OpponentStrong.HasQuit;
    }
    public void FinishedTutotorial()
    {
        // The preference is written immediately, but the current session keeps its cached answer;
        // a new session reads the new value.
        GameSession.CurrentSession.CompletedTutorial = true;
        display.DisplayAndLoadGame("Well done! you are now ready to go!");
    }

    public void OnCompleteTutorial()
    {
        SceneManager.LoadScene(Scenes.GAME);
    }
}
