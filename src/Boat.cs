/*
 * Represents a boat that is both a player piece and a lootable target. The Inventory setter
 * refreshes the boat UI. FixedUpdate scales the boat by owner level and decays cargo, and Update
 * bobs the model or animates sinking. OnTriggerEnter settles fights by level: the loser sinks,
 * dropping cargo as swimmers and crates, then respawns at home after sinkDuration, reports death
 * to the owner and raises Sunk. Awake registers the boat with TargetManager and OnDestroy removes
 * it.
 */
using Cinemachine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Boat : MonoBehaviour, ILootable
{
    //Predefined stats
    public BoatStats stats = new BoatStats() { Speed = 5, attackDamage = 3, attackRange = 25, Capacity = 1500, Rationing = 60 };

    private BoatProfile UsedSkin;

    public Island homeLocation;
    public GameObject Crate;
    public GameObject Person;
    public GameObject LevelUPContainer;

    List<ParticleSystem> levelUPParticles;

    /// <summary>
    /// Fights compare the owner's total score, not GetCurrentLevel.
    /// </summary>
    public float level { get => homeLocation.playerDetails.GetTotalScore(); }

    //properties
    public Loot MaxLoot { get => new Loot(stats.Capacity, stats.Capacity / 2); }

    public Loot Inventory
    {
        get => m_Inventory;
        set
        {
            m_Inventory = value;
            boatUI.SetBoatUI(m_Inventory, MaxLoot);
        }
    }

    public Scanner Scanner
    {
        get
        {
            if (m_scanner == null)
            {
                m_scanner = gameObject.AddComponent<Scanner>();
            }
            return m_scanner;
        }
    }

    /// <summary>
    /// Fractions of capacity filled, food first. For example, 750 food and 150 people against
    /// 1500/750 give (0.5, 0.2).
    /// </summary>
    public (float, float) GetFillAmount() => ((float)m_Inventory.food / MaxLoot.food, (float)m_Inventory.people / MaxLoot.people);

    public float GetSpeedModifier()
    {
        (float, float) fillAmount = GetFillAmount();

        // Each full ratio costs one eighth of speed. (0.5 + 0.2) / 8 leaves 0.9125, and both
        // ratios full gives 0.75, the clamp floor.
        speedMod = 1 - (fillAmount.Item1 + fillAmount.Item2) / 8;

        return Mathf.Clamp(speedMod, 0.75f, 1f);
    }

    /// <summary>
    /// Hides the danger marker. Looping audio starts only when the Audio preference is 1.
    /// </summary>
    internal void EnablePointers()
    {
        _pointerSystem.Activate(homeLocation);

        if (PlayerPrefs.GetInt("Audio") == 1)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.loop = true;
            audio.Play();
        }

        DangerIDRederer.gameObject.SetActive(false);
    }

    public Material Danger;

    public Material Save;

    /// <summary>
    /// Swaps the marker material only when the state actually changes.
    /// </summary>
    public void SetDangerous(bool Dangerous)
    {
        if (IsDagerous != Dangerous)
        {
            IsDagerous = Dangerous;
            if (IsDagerous)
            {
                DangerIDRederer.material = Danger;
            }
            else
            {
                DangerIDRederer.material = Save;
            }
        }
    }

    [SerializeField]
    public Controller controller;

    PointerSystem _pointerSystem;

    Loot m_Inventory;


    Scanner m_scanner;

    public float speedMod;

    public GameUI UI;

    public BoatUI boatUI;

    public Renderer DangerIDRederer;
    private bool IsDagerous;

    Transform boatChild;
    Transform DangerIdTranform;
    /// <summary>
    /// The Inventory setter pushes to boatUI, so boatUI must already be assigned. DangerIDRederer
    /// needs a parent transform.
    /// </summary>
    private void Awake()
    {
        levelUPParticles = LevelUPContainer.GetComponentsInChildren<ParticleSystem>().ToList();
        Inventory = new Loot(0, 0);
        _pointerSystem = GetComponent<PointerSystem>();
        DangerIdTranform = DangerIDRederer.transform.parent;
        TargetManager.instance.AddBoat(this);
    }

    /// <summary>
    /// Update reads both UsedSkin and boatChild, so Init must run before the first frame afloat.
    /// </summary>
    public void Init(BoatProfile Skin)
    {
        UsedSkin = Skin;
        boatChild = Instantiate(Skin.BoatPrefab, transform).transform;
    }

    public bool IsSinking;

    public bool MayUndock;

    Vector3 target = Vector3.zero;

    float sinkDuration = 2f;

    private void FixedUpdate()
    {
        // Grows 10% per owner level on each axis. For example, level 3 gives 1.3, recomputed every
        // physics step.
        transform.localScale = new Vector3(1 + 0.1f * homeLocation.playerDetails.GetCurrentLevel, 1 + 0.1f * homeLocation.playerDetails.GetCurrentLevel, 1 + 0.1f * homeLocation.playerDetails.GetCurrentLevel);
        if (IsSinking)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so sinking lasts sinkDuration
            // seconds of physics time.
            sinkCOunter += Time.deltaTime;
            if (sinkCOunter > sinkDuration)
            {
                SetSinking(false);
            }
        }
        else
        {
            decayCount += Time.deltaTime;
            // Every 2 seconds afloat, the cargo decays with a factor of 0.02 passed to Loot.Decay.
            if (decayCount > 2)
            {
                decayCount = 0;
                Inventory.Decay(0.02f);
            }
        }
    }

    void Update()
    {
        if (IsSinking)
        {
            // Sinks linearly to 5 units below where sinking began over sinkDuration.
            transform.position = Vector3.Lerp(sinkingStartPosition, sinkingStartPosition + (Vector3.down * 5), sinkCOunter / sinkDuration);
        }
        else
        {
            // Amplitude is 1 / bobHeight, so a larger bobHeight means smaller motion around
            // defaultHeight.
            boatChild.position = new Vector3(boatChild.position.x, UsedSkin.defaultHeight + Mathf.Sin(Time.time * UsedSkin.bobSpeed) / UsedSkin.bobHeight, boatChild.position.z);

            DangerIdTranform.Rotate(0, 15f * Time.deltaTime, 0);
        }
    }

    internal void PlayLevelUP()
    {
        levelUPParticles.ForEach(item =>
        {
            item.Play();
        });
    }

    public void SetHomeIsland(Island island)
    {
        homeLocation = island;
        SpawnAtIsland();
    }

    /// <summary>
    /// Falls back to the first docking node of the first dock when no BoatNode is set.
    /// </summary>
    public void SpawnAtIsland()
    {
        if (homeLocation.BoatNode != null)
        {
            transform.position = homeLocation.BoatNode.position;
        }
        else
        {
            transform.position = homeLocation.docks[0].DockingNodes[0].position;
        }
        target = transform.position;
    }

    public bool IsDocked;

    void SetDocking()
    {
        IsDocked = true;
    }

    void StopDocking()
    {
        DockedAt = null;
        IsDocked = false;
    }

    public Island DockedAt;
    /// <summary>
    /// At home, non-empty cargo is unloaded into the island and the boat stays docked until the
    /// island visuals call StopDocking. An empty boat at home only records DockedAt. Elsewhere the
    /// boat always docks and loots the island. animate chooses the loot animation or a plain delay.
    /// </summary>
    public void OnArival(Island arivedAt, bool animate)
    {
        DockedAt = arivedAt;

        if (arivedAt == homeLocation)
        {
            if (!m_Inventory.isEmpty())
            {
                SetDocking();
                if (animate)
                {
                    arivedAt.visuals.BringLoot(this, StopDocking);
                }
                else
                {
                    arivedAt.visuals.DockDelay(this, StopDocking);
                }

                arivedAt.AddLoot(Inventory);
                Inventory = new Loot(0, 0);
                boatUI.SetBoatUI(m_Inventory, MaxLoot);
            }
        }
        else
        {
            SetDocking();
            if (animate)
            {
                arivedAt.visuals.TakeLoot(this, StopDocking);
            }
            else
            {
                arivedAt.visuals.DockDelay(this, StopDocking);
            }
            TakeLootFrom(arivedAt);
            boatUI.SetBoatUI(m_Inventory, MaxLoot);
        }
    }

    public Action OnFishCollected;

    /// <summary>
    /// Islands and fish are handled by the controllers' arrival logic, not here. When both boats
    /// get this trigger at equal scores, each LootSuccesfull check passes, so each boat sinks the
    /// other.
    /// </summary>
    private void OnTriggerEnter(Collider e)
    {
        if (IsSinking)
        {
            return;
        }

        if (IsDocked)
        {
            return;
        }
        if (e.transform == transform)
        {
            return;
        }

        if (e.GetComponent<Island>())
        {
            return;
        }

        if (e.GetComponent<Fish>())
        {
            return;
        }

        ILootable lootable = e.GetComponent<ILootable>();



        if (e.transform != transform && lootable != null)
        {
            // A winning boat does not take the loser's cargo. SetSinking scatters it as drifters.
            // Docked boats are spared, and a losing attacker sinks itself.
            if (lootable.LootSuccesfull(this))
            {
                Boat B = e.GetComponent<Boat>();
                if (B != null)
                {
                    if (B.IsDocked)
                    {
                        return;
                    }
                    B.SetSinking(true);
                    // A player attacker counts a boat sunk. An AI sinking the player's boat counts
                    // a time sunk.
                    B.LogIfShould(controller is BoatClicker);
                }
                else
                {
                    TakeLootFrom(lootable);
                }
            }
            else
            {
                SetSinking(true);
            }
        }
    }

    /// <summary>
    /// OnFishCollected fires for fish even when the hold is full. The source is logged before any
    /// capacity check passes on loot, and only the difference between MaxLoot and Inventory is
    /// requested.
    /// </summary>
    public void TakeLootFrom(ILootable lootAble)
    {
        if (lootAble == null)
        {
            return;
        }

        if (OnFishCollected != null && lootAble is Fish)
        {
            OnFishCollected();
        }

        Loot remainingCapacity = MaxLoot - Inventory;
        if (remainingCapacity.food > 0 || remainingCapacity.people > 0)
        {
            lootAble.LogIfShould(controller is BoatClicker);
            Loot loot = lootAble.GetLoot(remainingCapacity);
            if (loot.people > 0 || loot.food > 0)
            {
                Inventory += loot;
            }
        }
    }

    internal void StopCurrentTarget()
    {
        target = transform.position;
    }

    /// <summary>
    /// Hands over the whole cargo, ignoring maxGet, and sinks the boat. The copy is taken first
    /// because the inventory is cleared before SetSinking runs its drop loops.
    /// </summary>
    public Loot GetLoot(Loot maxGet)
    {
        Loot backUP = new Loot(Inventory);
        Inventory.Clear();
        SetSinking(true);
        return backUP;
    }

    /// <summary>
    /// Repeated calls with the same value are ignored. Starting a sink drops one swimmer per 50
    /// people, heading for the nearest island (at least one must exist), and one crate per 100
    /// food. For example, 100 people and 300 food give 2 swimmers and 3 crates. Ending a sink
    /// respawns the boat at home, reports death and raises Sunk.
    /// </summary>
    private void SetSinking(bool Set)
    {
        if (IsSinking == Set)
        {
            return;
        }

        IsSinking = Set;
        if (Set)
        {
            if (Inventory.people > 0)
            {
                Island closestIsland = GameSession.CurrentSession.islandSpawner.islands
                    .OrderBy(item => Vector3.Distance(transform.position, item.transform.position))
                    .First();
                for (int i = 0; i < Inventory.people / 50; i++)
                {
                    DriftingPerson clone = this.InstantiatePrototype<DriftingPerson>(Person, transform.position);
                    clone.Set(Vector3.forward * (1 + UnityEngine.Random.value), new Loot(0, 50));
                    clone.SetSwimDestination(closestIsland);
                }
            }

            for (int i = 0; i < Inventory.food / 100; i++)
            {
                this.InstantiatePrototype<Drifter>(Crate, transform.position).Set(Vector3.forward * (1 + UnityEngine.Random.value), new Loot(100, 0));
            }

            Inventory.Clear();
            boatUI.SetBoatUI(m_Inventory, MaxLoot);

            sinkingStartPosition = transform.position;
            sinkCOunter = 0;
        }
        else
        {
            SpawnAtIsland();
            homeLocation.playerDetails.Die("Your boat has been sunk, here at the bottom there is not much we can do");
            Sunk?.Invoke();
        }
    }

    public Action Sunk;

    public bool MayMove() => true;

    /// <summary>
    /// Together with LootSuccesfull, this requires a strictly higher score, so boats of equal score
    /// never choose each other.
    /// </summary>
    public bool IsValidTarget(Boat Atacker)
    {
        if (this == Atacker)
        {
            return false;
        }
        return LootSuccesfull(Atacker) && CheckLevel(Atacker) && !IsSinking && !IsDocked;
    }

    public bool CheckLevel(Boat attacker) => attacker.level > level;

    public bool LootSuccesfull(Boat attacker)
    {
        if (attacker.IsSinking)
        {
            return false;
        }

        return attacker.level >= level;
    }

    public Vector3 GetLocation() => transform.position;

    public GameObject GetGameObject() => gameObject;

    public Loot CheckLoot() => m_Inventory;

    private void OnDestroy()
    {
        TargetManager.instance.RemoveBoat(this);
    }


    float decayCount = 0;
    private Vector3 sinkingStartPosition;
    float sinkCOunter;

    /// <summary>
    /// isPlayer describes the attacker. When it is false, a sink is logged only if this boat is the
    /// user's.
    /// </summary>
    public void LogIfShould(bool isPlayer)
    {
        if (isPlayer)
        {
            Singleton<GeneralManager>.Instance.User.stats.LogBoatsSank();
        }
        else
        {
            if (controller is BoatClicker bc)
            {
                Singleton<GeneralManager>.Instance.User.stats.LogTimesSank();
            }
        }
    }
}

[System.Serializable]
public class BoatStats
{
    public float Speed;
    public float attackDamage;
    public float attackRange;
    public float dockTime = 2f;
    public float Rationing;

    public int Capacity;

    /// <summary>
    /// Sums field by field. dockTime is not summed, so the result keeps the field default of 2.
    /// </summary>
    public static BoatStats operator +(BoatStats A, BoatStats B)
    {
        return new BoatStats
        {
            attackDamage = A.attackDamage + B.attackDamage,
            attackRange = A.attackRange + B.attackRange,
            Capacity = A.Capacity + B.Capacity,
            Rationing = A.Rationing + B.Rationing,
            Speed = A.Speed + B.Speed
        };
    }
}
