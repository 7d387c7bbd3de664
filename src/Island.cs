/*
 * Represents one island that holds a food-and-people stock (Loot), lets boats dock, raid it or
 * deliver to it, and ticks that stock over time. Changes made through Island_Loot or an explicit
 * OnInventoryCHanged invoke reach IslandVisuals. Once SetUser has run, they also reach CheckAlive,
 * which kills the owner when people reach zero. FixedUpdate applies decay every two seconds and a
 * small population growth every seventh tick. IslandSpawner calls ReleaseChilds before baking the
 * navmesh.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshModifier), typeof(IslandVisuals))]
public class Island : MonoBehaviour, ILootable
{
    public Dock[] docks;
    public Player playerDetails;
    public IslandVisuals visuals;
    public Transform BoatNode;
    public Transform TargetParent;
    public AudioClip Clip;

    [SerializeField] Loot m_loot;
    public Loot Island_Loot
    {
        get { return m_loot; }
        // The setter fires OnInventoryCHanged; writing m_loot directly does not.
        set
        {
            m_loot = value;
            OnInventoryCHanged?.Invoke(m_loot);
        }
    }
    Transform[] m_targets;
    public Transform[] Targets
    {
        get
        {
            // Built once and cached; GetComponentsInChildren also returns TargetParent's own
            // Transform, so it is the first entry.
            if (m_targets == null) m_targets = TargetParent.GetComponentsInChildren<Transform>().ToArray();
            return m_targets;
        }
    }

    public System.Action<Loot> OnInventoryCHanged;
    public System.Action<Loot> OnLootGained;
    public System.Action<int> OnScoreChanged;
    public System.Action<float> OnExperienceGained;


    public bool PauseDecay;
    float decayCount;

    int birthCount;

    void Awake()
    {
        gameObject.layer = 9;
        docks = GetComponentsInChildren<Dock>();
        visuals = GetComponent<IslandVisuals>();
        visuals.PrepHouseing();
    }

    public void ReleaseChilds()
    {
        // Unparents each dock so it is no longer a child of the island; the spawner calls this
        // before building the navmesh.
        for (int i = 0; i < docks.Length; i++)
        {
            docks[i].transform.parent = null;
        }

        visuals.Release();
    }

    internal Vector3 GetNearestFreeDockSpot(Vector3 position)
    {
        return GetNearestFreeDock(position).DockingNodes[0].transform.position;
    }

    internal Dock GetNearestFreeDock(Vector3 position)
    {
        // Picks the dock with the smallest GetClosestDistance to the position; First throws on an
        // island with no docks.
        return docks.OrderBy(item => item.GetClosestDistance(position)).First();
    }

    internal void SetUser(Player details)
    {
        playerDetails = details;
        visuals.Init(this, details);
        m_loot = new Loot(GameSettings.STARTINVENTORY);
        InitLootingVisuals(m_loot);
        // CheckAlive is subscribed after InitLootingVisuals has fired its first change, so the
        // start inventory is not checked; each call to SetUser adds the handlers again.
        OnInventoryCHanged += CheckAlive;
    }

    private void CheckAlive(Loot obj)
    {
        // Death is triggered only when people reach zero; the message depends on whether food ran
        // out too.
        if (obj.people == 0)
            if (obj.food == 0)
            {
                playerDetails.Die("You have ran out of food on the island, people seem to need more food");
            }
            else
            {
                playerDetails.Die("Somebody managed to clean out your island");
            }
    }

    public void InitLootingVisuals(Loot l)
    {
        visuals.Init(this);
        m_loot = l;
        OnInventoryCHanged += visuals.SetVisuals;
        OnInventoryCHanged?.Invoke(m_loot);
    }

    void FixedUpdate()
    {
        if (PauseDecay) return;
        // In FixedUpdate, Time.deltaTime is the fixed step, so decay runs once per just over two
        // seconds of game time. When birthCount reaches 7, growth is added on that tick before
        // decay, about every 14 seconds.
        decayCount += Time.deltaTime;

        if (decayCount > 2)
        {
            decayCount = 0;
            birthCount++;
            if (birthCount > 6)
            {
                Birth();
                birthCount = 0;
            }
            Decay();
        }
    }

    public void Birth()
    {
        // Grows people by 2%, rounded: 250 people gain 5, but below 25 people (24 × 0.02 = 0.48)
        // the gain rounds to 0.
        Island_Loot.people += Mathf.RoundToInt(Island_Loot.people * 0.02f);
        OnInventoryCHanged?.Invoke(m_loot);
    }

    public void Decay()
    {
        if (Island_Loot != null)
        {
            Island_Loot.Decay(0.02f);
            OnInventoryCHanged?.Invoke(m_loot);
        }
    }

    public Loot GetLoot(Loot AvailableSpace)
    {
        // A raid takes half of each resource, capped by the boat's free space. For example, with 9
        // food and 40 people and space for 10 food and 5 people, halfLoot is 4 and 20, the boat
        // gets 4 food and 5 people, and the island keeps 5 and 35.
        Loot halfLoot = m_loot / 2;
        Loot lootGathered = new Loot();

        if (AvailableSpace.food < halfLoot.food)
            lootGathered.food = AvailableSpace.food;
        else
            lootGathered.food = halfLoot.food;

        if (AvailableSpace.people < halfLoot.people)
            lootGathered.people = AvailableSpace.people;
        else
            lootGathered.people = halfLoot.people;

        // Assigned through the property so the visuals update and CheckAlive can end the owner.
        Island_Loot = m_loot - lootGathered;
        return lootGathered;
    }

    public bool MayMove()
    {
        return false;
    }

    public bool IsValidTarget(Boat _boat)
    {
        return _boat.homeLocation != this;
    }

    public void AddLoot(Loot l)
    {
        // Experience is food/3 plus people/2: 30 food and 10 people give 15.
        OnExperienceGained?.Invoke(CalculateExperience(l));
        OnLootGained?.Invoke(l);
        Island_Loot += l;
    }

    float CalculateExperience(Loot l)
    {
        return (l.food / 3f) + (l.people / 2f);
    }

    public bool LootSuccesfull(Boat _boat)
    {
        return true;
    }

    private void OnTriggerEnter(Collider other)
    {
        Drifter drifter = other.GetComponent<Drifter>();
        if (drifter != null)
        {
            // A drifter is offered a space of 100 food and 100 people, and whatever it returns is
            // added to this island.
            Island_Loot += drifter.GetLoot(new Loot(100, 100));
            drifter.HandleArival();
        }
        else
        {
            BoatClicker boat = other.GetComponent<BoatClicker>();
            if (boat)
            {
                boat.OnDestinationReached(this);
            }
        }
    }

    public Vector3 GetLocation()
    {
        return transform.position;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public Loot CheckLoot()
    {
        return Island_Loot;
    }

    public void LogIfShould(bool isPlayer)
    {
        if (isPlayer) Singleton<GeneralManager>.Instance.User.stats.LogIslandsLooted();
    }
}
