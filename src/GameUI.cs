/*
 * Central scene UI hub, reachable through a static instance, that holds the in-game panels. It
 * tracks one overlay flag fed by the tutorial, its display and the in-game menu, and uses it so
 * that the first click dismisses the movement hint only when no overlay is up. It also forwards
 * loot and score changes to the score panel and handles the menu, return-to-menu and quit buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public static GameUI instance;
    public WaitUI loadingScreen;
    public LeaderBoardPanel leaderBoardPannel;
    public TutorialSystem TutorialSystem;
    public TutorialDisplay TutorialDisplay;
    public InGameMenuSystem ingameMenu;
    public ScoreDisplay scorePanel;
    public UpgradePanel UpgragePanel;
    public RewardView Reward;
    public GameObject MoveMentAnim;
  private bool _OverlayStatus;
    private bool ShowingMovemnt=true;
    public PopUpWindow PopUPWindow;

    public bool IsOverlaying()
    {
    return _OverlayStatus;
    }
    private void Awake()
    {
        // Other scripts reach the UI through this static field, so it is set in Awake, before
        // their Start methods run.
        instance = this;
        // All three sources write the same flag, so it holds whichever status was reported last.
        TutorialSystem.OnStatusChanged += OnOverlayStatusChanged;
    TutorialDisplay.OnStatusChanged += OnOverlayStatusChanged;
    ingameMenu.OnStatusChanged += OnOverlayStatusChanged;

        ingameMenu.SetActive(false);
    }

    public void OnOverlayStatusChanged(bool active)
    {
        _OverlayStatus = active;
    }

    private void Update()
  {
        // The hint stays until a left click arrives while no overlay is reported; after that the
        // flag keeps it hidden for the rest of the scene.
        if (ShowingMovemnt)
        {
            if (!IsOverlaying())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ShowingMovemnt = false;
                    MoveMentAnim.SetActive(false);
                }
            }
        }
  }

    public void OnMenuButton()
  {
        ingameMenu.Toggle();
  }

  public void OnMenu()
  {
    // The stored token is overwritten with "none" before the menu scene loads.
    PlayerPrefs.SetString("Token", "none");
    SceneManager.LoadScene(Scenes.MENU);

  }

  public void OnExit()
  {
    Application.Quit();
  }
  internal void OnLoot(Loot obj)
  {
    scorePanel.SetFish(obj.food);
    scorePanel.SetPeople(obj.people);



  }

  internal void OnScore(float score)
  {
    scorePanel.SetExperience(score);
  }
}
