/*
 * Controls the player's boat. While the mouse button is held and no UI overlay is open, the drag
 * from the press point steers the boat forward at its load-adjusted speed. It also keeps
 * agent-based routing to fish and islands, firing arrival within sleepDistance. Level-ups open the
 * upgrade panel, and death shows a lose message followed by the reward screen.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.AI;

public class BoatClicker : Controller
{
    private Boat boat;
    private GameUI ui;

    private Island targetIsland;
    private Fish fishTarget;

    private bool MayInvokeArival;

    private float sleepDistance = 1.4f;

    public Vector3 target;
    public bool JoyActive;
    public Vector3 startDragPosition;
    public Vector3 movement;

    private void Awake()
    {
        boat = GetComponent<Boat>();
        ui = FindObjectOfType<GameUI>();
        agent = gameObject.AddComponent<NavMeshAgent>();
        agent.agentTypeID = Settings.AI.BOATMASK;
        agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        agent.radius = 1f;
    }

    void Start()
    {
        target = transform.position;
    }

    public void SetTarget(Vector3 v)
    {
        agent.SetDestination(v);
    }

    protected override void MovementUpdate()
    {
        // This arrival check runs even while the boat is docked or the UI is overlaying.
        if (MayInvokeArival && !agent.pathPending && agent.remainingDistance < sleepDistance)
        {
            OnDestinationReached();
        }

        if (!ui.IsOverlaying()&& !boat.IsDocked)
        {
            if (Input.GetMouseButton(0))
            {
                Move(Input.mousePosition);
            }
            else
            {
                JoyActive = false;
            }  
        }
    }

    /// <summary>
    /// Routes to a fish, or to an island's nearest free dock spot, and arms the arrival check.
    /// </summary>
    private void SetTarget(Fish target)
    {
        SetTarget(target.GetLocation());
        fishTarget = target;
        targetIsland = null;
        MayInvokeArival = true;
    }

    private void SetTarget(Island i)
    {
        SetTarget(i.GetNearestFreeDockSpot(transform.position));
        fishTarget = null;
        targetIsland = i;
        MayInvokeArival = true;
    }

    /// <summary>
    /// Screen x/y become world x/z, measured from where the drag began. The boat faces that offset
    /// and moves along its own forward axis. For example, speed 5 at modifier 0.9 covers 4.5 units
    /// per second.
    /// </summary>
    public void Move(Vector3 mousePos)
    {
        mousePos = new Vector3(mousePos.x, 0, mousePos.y);
        if (!JoyActive)
        {
            JoyActive = true;
            startDragPosition = mousePos;
        }

        Vector3 relPos = mousePos - startDragPosition;
        // the second argument, upwards, defaults to Vector3.up
        transform.LookAt(transform.position + relPos);
        movement = Vector3.forward * ((boat.stats.Speed * boat.GetSpeedModifier()) * Time.deltaTime);

        transform.Translate(movement);
    }

    public override void HandleLevelUp()
    {
        GameUI.instance.UpgragePanel.Show(boat);
        Singleton<GeneralManager>.Instance.User.stats.LogLeveledUp();
    }

    /// <summary>
    /// The lose message appears only when neither the popup nor the reward panel is open, so
    /// repeated deaths do not stack messages.
    /// </summary>
    public override void HandleDeath(string reason)
    {
        targetIsland = null;
        MayInvokeArival = false;
        agent.ResetPath();
        if (!GameUI.instance.PopUPWindow.gameObject.activeSelf && !GameUI.instance.Reward.gameObject.activeSelf)
        {
            boat.homeLocation.visuals.StopMusic();
            Singleton<GeneralManager>.Instance.User.LogLost();
            GameUI.instance.PopUPWindow.SetMessage(ScriptableSettingsContainer.instance.Messages.Lose.GetRandom(), OnMessageCompleted);
        }
    }

    public void OnMessageCompleted()
    {
        GameUI.instance.Reward.Show();
    }

    /// <summary>
    /// Handles whichever target is set, island first, then clears it and disarms the check.
    /// </summary>
    public void OnDestinationReached()
    {
        if (targetIsland)
        {
            boat.OnArival(targetIsland, true);
            targetIsland = null;
        }

        if (fishTarget)
        {
            boat.TakeLootFrom(fishTarget);
            fishTarget = null;
        }

        MayInvokeArival = false;
    }

    /// <summary>
    /// Called by Fish on contact, whether or not that fish is the current target.
    /// </summary>
    public void OnDestinationReached(Fish fish)
    {
        boat.TakeLootFrom(fish);
        MayInvokeArival = false;
    }

    public void OnDestinationReached(Island island)
    {
        if (island)
        {
            boat.OnArival(island, true);
            targetIsland = null;
        }

        MayInvokeArival = false;
    }
}
