/*
 * Defines an upgrade asset with icon, name and BoatStats, plus a concrete ProfileContainer asset
 * type holding a list of them.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Upgrade Profile", menuName = "Content/Upgrade/Profile")]

public class UpgradeProfile : ScriptableObject, IUnlockable
{
    public Sprite icon;
    public string Name;
    public BoatStats stats;

    /// <summary>
    /// Lists only non-zero stats as name, colon, plus-prefixed value and a space; Speed 2 and
    /// Capacity 5 give "Speed: +2 Capacity: +5 ", and a negative value shows as +-3.
    /// </summary>
    public string EffectToString()
    {
        string output = string.Empty;

        if (stats.Speed != 0)
        {
            output += $"{  nameof(stats.Speed)}: +{stats.Speed} ";
        }
        if (stats.attackDamage != 0)
        {
            output += $"{nameof(stats.attackDamage)}: +{stats.attackDamage} ";
        }
        if (stats.attackRange != 0)
        {
            output += $"{nameof(stats.attackRange)}: +{stats.attackRange} ";
        }
        if (stats.Capacity != 0)
        {
            output += $"{nameof(stats.Capacity)}: +{stats.Capacity} ";
        }
        if (stats.Rationing != 0)
        {
            output += $"{nameof(stats.Rationing)}: +{stats.Rationing} ";
        }
     
        return output;
    }

    public Sprite GetSprite()
    {
        return icon;
    }

    public Statistics GetUnlockRequirements()
    {
        return null;
    }
}




/// <summary>
/// Concrete subclass so the generic container can be created as an asset.
/// </summary>
[CreateAssetMenu(fileName = "Upgrade Container", menuName = "Content/Upgrade/Container")]
public class UpgradeProfileContainer : ProfileContainer<UpgradeProfile>
{
}
