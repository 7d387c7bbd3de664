/*
 * Creates one boat and Player per island, up to the player limit, and wires each player's events.
 * Slot 0 becomes the human player, with a click controller, the camera target, a saved skin and
 * name, and hooks into the UI and user records. Every other slot gets an AI controller, a random
 * profile and a name. Islands left over get random loot with decay paused. Each physics step, the
 * boats of other active players are flagged as dangerous when their level is above the human's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galnovo.Events;
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public GameObject BoatPrototype;
    public List<Player> players = new List<Player>();
    private Player thePlayer;
    public List<string> playerNames;
    public List<Color> PlayerColors;
    public List<Material> PlayerLogos;

    public Player GetPlayer { get => thePlayer; }

    private List<Color> usabableColors()
    {
        // Spawn reads the colour, logo and name lists by island slot, so each slot in use needs an
        // entry here.
        return PlayerColors.GetRandom(8);
    }

    private List<Material> usabableLogos()
    {
        return PlayerLogos.GetRandom(8);
    }

    private List<string> usabableNames()
    {
        return playerNames.GetRandom(8);
    }

    private void FixedUpdate()
    {
        // This reads the human player's boat level, so it relies on Spawn having already set
        // thePlayer.
        players.ForEach((player) => {
            if (!player.HasQuit)
            {
                {
                    if (player != thePlayer)
                    {
                        player.Boat.SetDangerous(player.Boat.level > thePlayer.Boat.level);
                    }
                }
            }
        });
    }

    public void Spawn(List<Island> islands)
    {
     var names = usabableNames();
     var colors = usabableColors();
     var Logos = usabableLogos();

        // Stops at whichever runs out first, islands or the player limit: with 10 islands and a
        // limit of 6, slots 0 to 5 get players.
        for (var x = 0; islands.Count> x && x < Settings.Game.MAXPLAYERS; x++)
        {
      var GO = Instantiate(BoatPrototype);

      var boat = GO.GetComponent<Boat>();
      boat.SetHomeIsland(islands[x]);
      var player = new Player();
      players.Add(player);
      player.Boat = boat;
      player.Island = islands[x];
      player.playerColor = colors[x];
      player.Logo = Logos[x];
      islands[x].OnExperienceGained += player.HandleExperienceGained;
      // Slot 0 is always the local human player; every later slot is an AI.
      if (x == 0)
      {
        boat.Init(ScriptableSettingsContainer.instance.boatProfiles.profiles[GeneralManager.Instance.User.SkinID]);
        boat.controller = boat.gameObject.AddComponent<BoatClicker>();
        MainCamSystem.instance.LookAt = boat.transform;
        boat.EnablePointers();
        player.playerName = GeneralManager.Instance.User.Name;
        thePlayer = player;
        islands[x].OnInventoryCHanged += GameUI.instance.OnLoot;
        // Plain assignment, so any earlier loot handler on this island is replaced.
        islands[x].OnLootGained = (loot) => { GeneralManager.Instance.User.AddLoot(loot); };
        player.OnExperienceChanged += GameUI.instance.OnScore;
        player.OnWin += () => {
          GeneralManager.Instance.User.LogWin();
          GameUI.instance.PopUPWindow.SetMessage(ScriptableSettingsContainer.instance.Messages.Win.GetRandom(), GameUI.instance.Reward.Show);
        };
      }
      else
      {
        boat.Init(ScriptableSettingsContainer.instance.boatProfiles.GetRandom());
        var controller = boat.gameObject.AddComponent<AIPlayer>();
        boat.controller = controller;
        controller.Init(islands[x], boat);
        controller.characteristics = ScriptableSettingsContainer.instance.AIProfiles.GetRandom();
                 player.playerName = names[x];
        player.experience = 0f;
        // An AI's win means the human lost, so this handler logs a loss for the user and shows a
        // lose message.
        player.OnWin += () => {
          GeneralManager.Instance.User.LogLost();
                    GameUI.instance.PopUPWindow.SetMessage(ScriptableSettingsContainer.instance.Messages.Lose.GetRandom(), GameUI.instance.Reward.Show);
                };
      }
      // Both branches set boat.controller before this point, so the death and level-up handlers
      // reach the right controller.
      player.OnDeath += boat.controller.HandleDeath;
      player.OnLevelUP += boat.controller.HandleLevelUp;
      player.OnLevelUP += boat.PlayLevelUP;
      islands[x].SetUser(player);
        }
        if (Settings.Game.MAXPLAYERS < islands.Count)
        {
            for (int x = Settings.Game.MAXPLAYERS; x < islands.Count; x++)
            {
                // Integer Random.Range excludes its maximum, so food is 100 to 239 and people 100
                // to 249.
                islands[x].InitLootingVisuals(new Loot(UnityEngine.Random.Range(100, 240), UnityEngine.Random.Range(100, 250)));
                islands[x].PauseDecay = true;
            }

        }
    }

    public void OnClose()
    {
    GameUI.instance.OnMenu();

  }
}
