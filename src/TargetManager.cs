/*
 * Keeps a scene-wide registry of drifters and boats, reached through the static instance that
 * Awake sets. AI code gets both kinds as loot targets, while the player only gets boats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TargetManager : MonoBehaviour
{
    public static TargetManager instance;
    void Awake()
    {
        instance = this;
    }

    List<Drifter> Drifters = new List<Drifter>();
    List<Boat> boats = new List<Boat>();
    public List<ILootable> GetAITargets()
    {
        // Builds a new list on each call, drifters first and then boats. GetPlayerTargets instead
        // returns the live boats list, so callers that change it change the registry.
        List<ILootable> targets = new List<ILootable>(Drifters);
        targets.AddRange(boats);
        return targets;
    }

    public List<Boat> GetPlayerTargets()
    {
        return boats;
    }

    public void AddDrifter(Drifter il)
    {
        Drifters.Add(il);
    }
    public void RemoveDrifter(Drifter il)
    {
        Drifters.Remove(il);
    }
    public void AddBoat(Boat il)
    {
        boats.Add(il);
    }
    public void RemoveBoat(Boat il)
    {
        boats.Remove(il);
    }
}
