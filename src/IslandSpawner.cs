/*
 * Fills the scene with islands and fish from an Archipelago's prefabs, either on generated points
 * for a normal round or on a fixed grid for the tutorial. Both paths follow the same order:
 * instantiate the archipelago's Box through StyleTo, place every object as a child of this
 * spawner, detach each island's docks, bake every NavMeshSurface in nms, and finally static-batch
 * the spawner hierarchy. PlayerSpawner and TutorialGame read the islands list afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class IslandSpawner : MonoBehaviour
{
    public List<Island> islands = new List<Island>();
    public List<Fish> fish = new List<Fish>();
    Archipelago archipelago;

    public List<NavMeshSurface> nms;

    public void SpawnIslandsOnNodes(Archipelago archipelago, List<Vector2> nodes, int seed)
    {
        StyleTo(archipelago);
        this.archipelago = archipelago;
        // Seeding makes the island/fish split and the rotations repeat for the same seed.
        Random.InitState(seed);
        bool first = true;
        nodes.ForEach(item =>
        {
            // Each node becomes an island with probability islandRatio, otherwise a fish spot.
            // Positions shift the node by half the spawn area so the layout is centred on the
            // origin, then scale by SpawnScaleUp: a node at (50, 30) in a 100 × 60 area lands at
            // the origin.
            if (Random.value < archipelago.Settings.islandRatio)
            {
                Island island;
                // Only the first island gets identity rotation and the archipelago's music clip.
                if (first)
                {
                    GameObject islandObject = Instantiate(archipelago.GetIsland(),
                        new Vector3(item.x - GameSettings.SpawnArea.x / 2, 0, item.y - GameSettings.SpawnArea.y / 2) * GameSettings.SpawnScaleUp,
                        Quaternion.identity,
                        transform);
                    first = false;
                    island = islandObject.GetComponent<Island>();
                    island.Clip = archipelago.islandMusic;
                }
                else
                {
                    // Random.value is in [0, 1] and is used here as degrees, so this turns the
                    // island by at most one degree about the y axis.
                    island = Instantiate(archipelago.GetIsland(),
                        new Vector3(item.x - GameSettings.SpawnArea.x / 2, 0, item.y - GameSettings.SpawnArea.y / 2) * GameSettings.SpawnScaleUp,
                        Quaternion.Euler(Vector3.up * Random.value),
                        transform).GetComponent<Island>();
                }

                islands.Add(island);
            }
            else
            {
                GameObject f = Instantiate(archipelago.GetFish(),
                    new Vector3(item.x - GameSettings.SpawnArea.x / 2, 0, item.y - GameSettings.SpawnArea.y / 2) * GameSettings.SpawnScaleUp,
                    Quaternion.Euler(Vector3.up * Random.value),
                    transform);
                fish.Add(f.GetComponent<Fish>());
            }
        });

        // Docks are detached before the navmesh is baked and before Combine, which batches only
        // objects under this spawner.
        islands.ForEach(item =>
        {
            item.ReleaseChilds();
        });

        nms.ForEach(item =>
        {
            item.BuildNavMesh();
        });
        StaticBatchingUtility.Combine(gameObject);
    }

    public void SpawnTutorial(Archipelago archipelago, List<Vector2> nodes, int seed, int islandCount)
    {
        StyleTo(archipelago);
        this.archipelago = archipelago;
        bool first = true;
        int middleSlots = 0;
        int count = 0;
        // Walks a 5 × islandCount grid, cycling a running count through three roles: count % 3 ==
        // 0 is an island, == 1 a middle slot, == 2 fish. With islandCount 5 that is 25 cells: 8
        // islands, 8 fish and 9 middle slots.
        for (int j = 0; j < 5; j++)
        {
            for (int i = 0; i < islandCount; i++)
            {
                // nodes must have at least islandCount entries, or this indexing throws.
                Vector2 node = nodes[i];
                count++;
                if (count % 3 == 0)
                {
                    // Columns sit at (j − 2) and rows at (i − islandCount / 3), each times the
                    // area divided by 6.5. islandCount / 3 is integer division, so with 5 the row
                    // offsets run from −1 to 3.
                    GameObject islandObject = Instantiate(archipelago.GetIsland(),
                        new Vector3((j - 2) * GameSettings.SpawnArea.x / 6.5f, 0, (i - islandCount / 3) * GameSettings.SpawnArea.y / 6.5f) * GameSettings.SpawnScaleUp,
                        Quaternion.Euler(Vector3.up * Random.value),
                        transform);
                    Island island = islandObject.GetComponent<Island>();
                    if (first)
                    {
                        island.Clip = archipelago.islandMusic;
                        first = false;
                    }
                    islands.Add(islandObject.GetComponent<Island>());
                }
                else if (count % 3 == 1)
                {
                    middleSlots++;
                    // Only the second middle slot, count 4 at j = 0 and i = 3, gets a
                    // TutorialNode; TutorialGame later positions two boats on it.
                    if (middleSlots == 2)
                    {
                        Instantiate(new GameObject(),
                                new Vector3((j - 2) * GameSettings.SpawnArea.x / 6.5f, 0, (i - islandCount / 3) * GameSettings.SpawnArea.y / 6.5f) * GameSettings.SpawnScaleUp,
                                Quaternion.identity,
                                transform).AddComponent<TutorialNode>();
                    }

                }
                else
                {
                    GameObject f = Instantiate(archipelago.GetFish(),
                        new Vector3((j - 2) * GameSettings.SpawnArea.x / 6.5f, 0, (i - islandCount / 3) * GameSettings.SpawnArea.y / 6.5f) * GameSettings.SpawnScaleUp,
                        Quaternion.Euler(Vector3.up * Random.value),
                        transform);
                    fish.Add(f.GetComponent<Fish>());
                }
            }
        }

        islands.ForEach(item =>
        {
            item.ReleaseChilds();
        });

        nms.ForEach(item =>
        {
            item.BuildNavMesh();
        });
        StaticBatchingUtility.Combine(gameObject);
    }

    public void StyleTo(Archipelago archipelago)
    {
        // The Box instance is not parented to the spawner.
        Instantiate(archipelago.Box);
    }

    void Start()
    {
    }
}
