/*
 * Mutable global defaults: a spawn area, a spawn scale-up factor and a starting Loot.
 */
using UnityEngine;

public static class GameSettings
{
    public static Vector2 SpawnArea = new Vector2(25, 25);
    public static float SpawnScaleUp = 7.5f;
    public static Loot STARTINVENTORY = new Loot(1000, 500);
}
