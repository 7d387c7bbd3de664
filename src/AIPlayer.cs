/*
 * Drives a computer-controlled boat through a NavMeshAgent. Init links the controller to its home
 * island and boat, and starts a scan on the boat's Scanner with UpdateTarget as its callback.
 * UpdateTarget sends a nearly full boat home, or picks a goal from GetEvaluatedTarget, which
 * scores goals with evaluateTarget. Moving goals are chased by running updateTarget every frame
 * through updatePath. MovementUpdate fires OnDestinationReached within sleepDistance. That method
 * unloads at islands or loots other goals and records them in history, which is cleared on the
 * next arrival home.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;



public class AIPlayer : Controller
{
    private Island _homeIsland;
    private Boat _boat;

    public bool MayInvokeArival;
    public GameObject target;
    ILootable newTarget;
    Action updatePath;
    public string targetReason;
    public AICharacteristics characteristics;

    /// <summary>
    /// Built on first access from the spawned islands and fish, minus this boat and its home
    /// island. It needs _boat, so Init must run first. The cached list is never rebuilt.
    /// </summary>
    public List<ILootable> Targets
    {
        get
        {
            if (m_allTargets == null)
            {
                m_allTargets = new List<ILootable>();
                m_allTargets.AddRange(GameSession.CurrentSession.islandSpawner.islands);
                m_allTargets.AddRange(GameSession.CurrentSession.islandSpawner.fish);
                m_allTargets.Remove(_boat);
                m_allTargets.Remove(_boat.homeLocation);
            }

            return m_allTargets;
        }
    }

    /// <summary>
    /// Goals looted since the last visit home. GetEvaluatedTarget skips them, and
    /// OnDestinationReached clears the list on arrival at the home island.
    /// </summary>
    List<ILootable> history = new List<ILootable>();
    protected void Awake()
    {
        agent = gameObject.AddComponent<NavMeshAgent>();
        agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        agent.agentTypeID = Settings.AI.BOATMASK;
    }

    /// <summary>
    /// Clears any follow action so the destination stays fixed, and re-arms arrival detection.
    /// Objects carrying an ILootable go to its GetLocation, and anything else goes to its transform
    /// position. newTarget is kept for OnDestinationReached.
    /// </summary>
    public void SetDestination(GameObject dest)
    {
        updatePath = null;
        MayInvokeArival = true;
        target = dest;
        newTarget = dest.GetComponent<ILootable>();
        if (newTarget != null)
        {
            SetDestination(newTarget);
        }
        else
        {
            agent.SetDestination(dest.transform.position);
        }
        targetReason = "Go To location";
    }

    public void SetDestination(ILootable dest)
    {
        if (dest != null)
        {
            agent.SetDestination(dest.GetLocation());
        }
    }

    public void SetDestination(Transform dest) => SetDestination(dest.gameObject);

    List<ILootable> m_allTargets;

    /// <summary>
    /// Sets no destination itself. updateTarget, run each frame from MovementUpdate through
    /// updatePath, re-paths to the target's current position.
    /// </summary>
    public void SetFollowing(GameObject dest)
    {
        MayInvokeArival = true;
        targetReason = "Go following";
        target = dest;
        newTarget = dest.GetComponent<ILootable>();
        updatePath = updateTarget;
    }


    /// <summary>
    /// Stops following once the target object is destroyed or is no longer a valid target for this
    /// boat. Clearing target lets UpdateTarget choose a new goal.
    /// </summary>
    private void updateTarget()
    {
        if (target == null)
        {
            updatePath = null;
            return;
        }

        if (target.GetComponent<ILootable>().IsValidTarget(_boat))
        {
            agent.SetDestination(target.transform.position);
        }
        else
        {
            target = null;
            updatePath = null;
        }
    }

    /// <summary>
    /// Keeps the target only while the boat closes in. The first call stores the distance, and each
    /// later call compares against it. For example, 20 then 18 keeps the target, while 18 then 21
    /// drops it and resets distance to 0.
    /// </summary>
    private void RefreshDecision()
    {
        if (target.GetComponent<ILootable>().IsValidTarget(_boat))
        {
            float newDistance = Vector3.Distance(_boat.transform.position, target.transform.position);
            if (distance == 0)
            {
                distance = newDistance;
            }
            else
            {
                if (newDistance > distance)
                {
                    target = null;
                    updatePath = null;
                    distance = 0;
                    Debug.Log("Drop Target");
                    return;
                }
                else
                {
                    distance = newDistance;
                    Debug.Log("keep Target");
                }
            }
        }
        else
        {
            target = null;
            updatePath = null;
            distance = 0;
            Debug.Log("Drop Target");
        }
    }

    /// <summary>
    /// Runs through Boat.Sunk after sinking ends. It gives position control back to the agent and
    /// places the boat 10 units left of its home island, with the agent disabled during the move.
    /// </summary>
    private void OnSunkComplete()
    {
        agent.updatePosition = true;
        agent.enabled = false;
        transform.position = _homeIsland.transform.position + (Vector3.left * 10);
        agent.enabled = true;
    }

    protected override void MovementUpdate()
    {
        if (_boat.IsDocked)
        {
            return;
        }
        if (_boat.IsSinking)
        {
            updatePath = null;
            // While the boat sinks, the agent stops driving the transform so Boat can animate the
            // sinking; it is turned back on in OnSunkComplete.
            agent.updatePosition = false;
            return;
        }

        // For a followed goal this re-paths and may clear target, which the check below depends
        // on.
        updatePath?.Invoke();

        if (agent != null && target != null)
        {
            // Speed is refreshed every frame, so the load slowdown from GetSpeedModifier (0.75 to
            // 1) tracks the cargo.
            agent.speed = _boat.stats.Speed * _boat.GetSpeedModifier();
            // remainingDistance is not meaningful while the path is still pending. MayInvokeArival
            // makes arrival fire only once per order.
            if (MayInvokeArival && !agent.pathPending && agent.remainingDistance < sleepDistance)
            {
                MayInvokeArival = false;
                OnDestinationReached();
            }
        }
    }

    public void Init(Island home, Boat b)
    {
        _homeIsland = home;
        _boat = b;
        _boat.Sunk += OnSunkComplete;
        agent.radius = 1.5f;
        // With radius 1.5 the arrival distance becomes 1.5 + 3 = 4.5. Each further Init call adds
        // another 3.
        sleepDistance += ((agent.radius) * 2);
        b.Scanner.StartScan(0.3f + UnityEngine.Random.value, false, UpdateTarget);
    }



    float sleepDistance = 1.5f;

    /// <summary>
    /// Picks a goal only when idle. If either fill ratio exceeds Greed (for example food at 0.7
    /// against Greed 0.6), the boat heads home to unload instead.
    /// </summary>
    private void UpdateTarget()
    {
        if (_boat.IsDocked || !MayUpdate)
        {
            return;
        }

        if (target == null && !_boat.IsSinking)
        {
            if (_boat.GetFillAmount().Item1 > characteristics.Greed || _boat.GetFillAmount().Item2 > characteristics.Greed)
            {
                SetDestination(_homeIsland.gameObject);
                return;
            }
            ILootable T = GetEvaluatedTarget();
            if (T != null)
            {
                if (T.MayMove())
                {
                    SetFollowing(T.GetGameObject());
                }
                else
                {
                    SetDestination(T.GetGameObject());
                }
            }
        }
    }

    public ILootable GetEvaluatedTarget()
    {
        // A rank outside 0..3 counts as 0, then maps to (5 - rank) * 1.5. Rank 0 gives 7.5 and
        // rank 3 gives 3.
        rankModifier = GameUI.instance.leaderBoardPannel.GetRank(_homeIsland.playerDetails);
        if (rankModifier < 0 || rankModifier > 3)
        {
            rankModifier = 0;
        }
        rankModifier = (5 - rankModifier) * 1.5f;
        // 2 living players give 3, 3 players give 2, and 4 or more are clamped to 1.
        playerModifier = Mathf.Clamp(5 - GameUI.instance.leaderBoardPannel.livingPlayers, 1, 3);

        List<ILootable> combinedTargets = new List<ILootable>(TargetManager.instance.GetAITargets());
        combinedTargets.AddRange(Targets);

        if(combinedTargets.Count==0)
        {
            return null;
        }

        // Weights food against people in evaluateTarget. For example, 50 people and 200 food give
        // 0.25. Zero food makes the float division infinite or NaN.
        FishNeed = (float)_homeIsland.Island_Loot.people / _homeIsland.Island_Loot.food;

            // Drops nulls, history entries and invalid goals, keeps the four best scores, then
            // picks one at random. Boats draw a key in 0..0.5 instead of 0..1, so they tend to
            // sort first.
            return combinedTargets
            .Where(item => item!=null)
            .Where(item => !history.Contains(item))
            .Where
                (
                    item =>
                        item.IsValidTarget(_boat)
                )
                .OrderBy(item => -evaluateTarget(item))
                .Take(4)
                .OrderBy(item => item is Boat ? UnityEngine.Random.value /2 : UnityEngine.Random.value)
                .FirstOrDefault();
    }

    /// <summary>
    /// Loot obtainable within capacity, divided by distance and split between food and people by
    /// FishNeed. For example, 600 food at 30 units with FishNeed 0.5 adds 10. Boats also get
    /// rankModifier * playerModifier * 2 * Anger.
    /// </summary>
    private float evaluateTarget(ILootable item)
    {
        float score = 0;

        float distance = Vector3.Distance(transform.position, item.GetLocation());

        Loot IT_Loot = item.CheckLoot();

        float food = Mathf.Min(IT_Loot.food,_boat.MaxLoot.food);
        float people = Mathf.Min(IT_Loot.people, _boat.MaxLoot.people);

        score = food / distance * FishNeed + people / distance * (1 - FishNeed);

        if (item is Boat B)
        {
            score += rankModifier * playerModifier * 2 * characteristics.Anger;
        }

        return score;
    }

    float distance = 0;
    float FishNeed;
    float rankModifier = 0;
    float playerModifier = 8;
    /// <summary>
    /// Island goals, home included, go through Boat.OnArival without animation, and reaching home
    /// empties history. Other goals are recorded and looted. A plain location leaves newTarget
    /// null, which TakeLootFrom ignores.
    /// </summary>
    public void OnDestinationReached()
    {
        if (newTarget is Island)
        {
            Island i = newTarget as Island;
            _boat.OnArival(i, false);
            if (i == _homeIsland)
            {
                history.Clear();
            }
            newTarget = null;
            target = null;
        }
        else
        {
            history.Add(newTarget);
            _boat.TakeLootFrom(newTarget);
            target = null;
            newTarget = null;
        }
    }

    public override void HandleLevelUp()
    {
        // Always applies the first of three random upgrades.
        _boat.stats += chooseBestUpgrade(ScriptableSettingsContainer.instance.Upgrades.GetRandom(3));
        agent.speed = _boat.stats.Speed;
    }

    public override void HandleDeath(string reason)
    {
        // The null checks let this run during teardown. The owner is marked as quit before this
        // object is destroyed.
        if (this != null && gameObject != null && _homeIsland != null)
        {
            _homeIsland.playerDetails.HasQuit = true;
            Destroy(gameObject);
        }
    }

    private BoatStats chooseBestUpgrade(List<UpgradeProfile> options)
    {
        return options[0].stats;
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawSphere(agent.destination, 0.5f);
        Gizmos.DrawSphere(transform.position, 0.5f);
        Gizmos.DrawLine(agent.destination, transform.position);
    }
}
