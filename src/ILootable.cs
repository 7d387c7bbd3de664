using UnityEngine;

/// <summary>
/// Anything a boat can take loot from: islands, boats, fish and drifters.
/// </summary>
public interface ILootable
{
    Loot GetLoot(Loot maxGet);
    bool MayMove();
    bool IsValidTarget(Boat attacker);
    bool LootSuccesfull(Boat attacker);
    Vector3 GetLocation();
    GameObject GetGameObject();
    Loot CheckLoot();
    void LogIfShould(bool isPlayer);
}
