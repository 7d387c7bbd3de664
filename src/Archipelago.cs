/*
 * Content asset for one unlockable archipelago: the island and fish-spot prefabs it spawns, its
 * music, preview sprite, box object and generation settings. GetIsland and GetFish each return an
 * entry from their list through GetRandom. The IUnlockableProfile methods return the name, unlock
 * requirements and preview sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Argipelago profile", menuName = "Content/Argipelago/Profile")]
public class Archipelago : ScriptableObject, IUnlockableProfile
{
    public string Name;
    public List<GameObject> Islands;
    public List<GameObject> FishSpots;
    public AudioClip islandMusic;
        

    public ArchipelagoSettings Settings;
    public Statistics UnlockRquirements;
    public Sprite preview;
    public GameObject Box;


    public GameObject GetIsland()
    {
        return Islands.GetRandom();
    }
    public GameObject GetFish()
    {
        return FishSpots.GetRandom();
    }

    public string GetObjectName()
    {
        return Name;
    }

    public Statistics GetUnlockRequirements()
    {
        return UnlockRquirements;
    }

    public Sprite GetSprite()
    {
        return preview;
    }
}
[Serializable]
public class ArchipelagoSettings
{
    public float radius;
    public float islandRatio;
    /// <summary>
    /// Number of candidate tries per spawn point that NodeGenerator.GeneratePoints makes before it
    /// retires that point.
    /// </summary>
    public int Density;
}
