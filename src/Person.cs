/*
 * Animates one pooled island inhabitant. IslandVisuals places it with SpawnOnHomeIsland, triggers
 * jump on music beats and sets Hidden while the island is off screen. Each spawn picks a random
 * position, facing and outfit, and decides whether this person can jump and whether it may walk.
 * Walkers get a NavMeshAgent and, in FixedUpdate, head to a random island target every 8 seconds;
 * an agent that is off the NavMesh stops walking until the next spawn.
 */
using UnityEngine;
using UnityEngine.AI;
public class Person : MonoBehaviour
{
    private Island OnIsland;

    NavMeshAgent agent;
    public GameObject meshes;


    private Animator anim;
    private int jumpid = Animator.StringToHash("Jump");

    private float TargetCounter;
    Transform[] targets;

    bool mayMove;
    private bool jumper;
    public bool Hidden;

    public void SpawnOnHomeIsland(Island newHome)
    {
        anim = GetComponent<Animator>();
        OnIsland = newHome;
        SetLogo(GameSession.CurrentSession.playerSpawner.PlayerLogos.GetRandom());

        targets = OnIsland.Targets;
        // Starts at a random one of the island's Targets, so that array must not be empty.
        transform.position = targets[UnityEngine.Random.Range(0, targets.Length)].position;
        transform.rotation = Quaternion.Euler(0, UnityEngine.Random.value * 360, 0);
        // Islands with player details dress the person in the owner's colours; others get random
        // colours from the boat path.
        if (newHome.playerDetails != null)
        {
            SetHomeCOlors(newHome);
        }
        else
            SpawnFromBoat();

        // About 70% can jump and 40% may walk, rolled again on every spawn.
        jumper = UnityEngine.Random.value < 0.7f;
        mayMove = UnityEngine.Random.value > 0.6f  ;

        if (mayMove)
        {
            // The agent is added on first use and re-enabled when a pooled person walks again;
            // only a new agent gets the random 0–8 counter, so its first move comes 8 minus that
            // value seconds later.
            if(agent==null)
            {
                agent = gameObject.AddComponent<NavMeshAgent>();
                agent.agentTypeID = Settings.AI.PERSONMASK;
                TargetCounter = UnityEngine.Random.value * 8;
                agent.speed = 1.5f;
            }
            else
            {
                agent.enabled = true;
            }

        }

    }
    

    internal void Reset()
    {
        // Hides only the meshes child; other state keeps its values until the next spawn.
        meshes.SetActive(false);
    }

    public void SetHomeCOlors(Island i)
    {
        // The logo falls back to a random session logo when the owner has none; the pants colour
        // is always random.
        SetShirt(i.playerDetails.playerColor);
        if (i.playerDetails.Logo != null)
            SetLogo(i.playerDetails.Logo);
        else
            SetLogo(GameSession.CurrentSession.playerSpawner.PlayerLogos.GetRandom());
        SetPants(GameSession.CurrentSession.playerSpawner.PlayerColors.GetRandom());
    }
    public void SpawnFromBoat()
    {
        var colors = GameSession.CurrentSession.playerSpawner.PlayerColors.GetRandom(2);
        SetLogo(GameSession.CurrentSession.playerSpawner.PlayerLogos.GetRandom());
        // The shirt and pants take the two colours returned by GetRandom(2).
        SetShirt(colors[0]);
        SetPants(colors[1]);
    }
    private void SetShirt(Color c)
    {
    }

    internal void jump()
    {
        // Only jumpers react, and only once an Animator has been cached at spawn.
        if (jumper && anim != null) anim.SetTrigger(jumpid);
    }

    private void SetPants(Color c)
    {
    }

    private void SetLogo(Material _logo)
    {
    }

    void FixedUpdate()
    {
        if (!mayMove || Hidden) return;

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the counter tracks
        // seconds.
        TargetCounter += Time.deltaTime;

        if(TargetCounter > 8)
        {
            TargetCounter = 0;
            if (OnIsland != null)
            {
                // Off the NavMesh, the person stops wandering until respawned.
                if(!agent.isOnNavMesh)
                {
                    mayMove = false;
                    return;
                }
                agent.SetDestination(targets[UnityEngine.Random.Range(0, targets.Length)].position);
            }
            
        }
        
    }
}
