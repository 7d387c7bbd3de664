/*
 * Builds the play session when the scene loads. It decides from saved player preferences whether
 * the tutorial still has to run. It then spawns either a random archipelago or the fixed tutorial
 * grid through IslandSpawner, and places players on the resulting islands. Finally it attaches a
 * DefaultGame or a TutorialGame component to drive the round. The static CurrentSession is set in
 * Awake so that other components, such as TutorialGame, can reach the spawners.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class GameSession : MonoBehaviour
{
    public static GameSession CurrentSession;
    public IslandSpawner islandSpawner;
    public PlayerSpawner playerSpawner;
    public bool ClearTutorialProgress;
    public Archipelago ActiveArchipelago
    {
        get
        {
            // Returns null until the settings container exists; otherwise picks the archipelago
            // profile by the index stored on the current user.
            if (ScriptableSettingsContainer.instance == null) return null;
            else return ScriptableSettingsContainer.instance.Archipelagos.profiles[Singleton<GeneralManager>.Instance.User.Archipelago];
        }
    }

    bool readTutorialActive;
    bool runTutorial;
    public bool CompletedTutorial
    {
        get
        {
            // Preferences are read only on the first get and cached in runTutorial, so later
            // writes through the setter do not change what this instance reports; a new session
            // reads them again.
            if (!readTutorialActive)
            {
                readTutorialActive = true;
                // ForceTutorial is a one-shot flag: it is reset to 0 as soon as it is seen.
                if (PlayerPrefs.HasKey("ForceTutorial") && PlayerPrefs.GetInt("ForceTutorial") == 1)
                {
                    runTutorial = true;
                    PlayerPrefs.SetInt("ForceTutorial", 0);
                }

                if (!runTutorial)
                {
                    if (PlayerPrefs.HasKey("tutComplete"))
                    {
                        runTutorial = !(PlayerPrefs.GetInt("tutComplete") == 1);
                    }
                    else
                    {
                        // With no saved key the tutorial counts as not done, and a 0 is stored.
                        PlayerPrefs.SetInt("tutComplete", 0);
                        runTutorial = true;
                    }
                }
            }
            return !runTutorial;
        }
        set => PlayerPrefs.SetInt("tutComplete", value ? 1 : 0);
    }


    int m_tutorialID;
    public int TutorialID
    {
        get
        {
            if (PlayerPrefs.HasKey("tutorialID"))
            {
                m_tutorialID = PlayerPrefs.GetInt("tutorialID");
                return m_tutorialID;
            }
            else
            {
                PlayerPrefs.SetInt("tutorialID", 0);
                m_tutorialID = 0;
                return m_tutorialID;
            }
        }
        set
        {
            PlayerPrefs.SetInt("tutorialID", value);
            m_tutorialID = value;
        }
    }

    public Statistics GetRoundScore;

    public void Awake()
    {
        // Runs before the first read of CompletedTutorial, so the cached value sees the cleared
        // progress and the tutorial runs.
        if (ClearTutorialProgress) CompletedTutorial = false;
        CurrentSession = this;

        // CurrentSession is still set above, but without a GeneralManager no world is spawned and
        // no game mode is added.
        if (!Singleton<GeneralManager>.isUsed) return;
        GetRoundScore = new Statistics(Singleton<GeneralManager>.Instance.User.stats);
        // Random.Range with ints excludes the max, so the seed is 0 to 999.
        int seed = Random.Range(0, 1000);
        if (ScriptableSettingsContainer.instance != null)
        {
            if (CompletedTutorial)
            {
                islandSpawner.SpawnIslandsOnNodes(
                        ActiveArchipelago,
                        NodeGenerator.GeneratePoints(
                    ActiveArchipelago.Settings,
                    GameSettings.SpawnArea,
                    seed
                ), seed);
            }
            else
            {
                islandSpawner.SpawnTutorial(
                    ActiveArchipelago,
                    NodeGenerator.GenerateTutorialPoints(
                        ActiveArchipelago.Settings,
                        GameSettings.SpawnArea,
                        seed
                    ), seed, 5);
            }
            playerSpawner.Spawn(islandSpawner.islands);
        }
        // The mode component is added even when the settings container was missing and nothing was
        // spawned.
        if (CompletedTutorial)
            gameObject.AddComponent<DefaultGame>();
        else
            gameObject.AddComponent<TutorialGame>().Init(GameUI.instance.TutorialDisplay);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameUI.instance.OnMenuButton();
        }
    }
}
