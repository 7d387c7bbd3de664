/*
 * Asset for one unlockable boat: its prefab, image, unlock requirements and bob-motion tuning
 * values with defaults. The IUnlockableProfile getters use the description as the object name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Boat Profile", menuName = "Content/Boat/Profile")]
public class BoatProfile : ScriptableObject, IUnlockableProfile
{
    public string BoatDescription;
    public Sprite image;
    public GameObject BoatPrefab;
    public Statistics UnlockRequirements;

    public float defaultHeight = 0.2f;
    public float bobHeight = 10f;
    public float bobSpeed = 1f;
    

    public string GetObjectName()
    {
        return BoatDescription;
    }

    public Sprite GetSprite()
    {
        return image;
    }

    public Statistics GetUnlockRequirements()
    {
        return UnlockRequirements;
    }
}
