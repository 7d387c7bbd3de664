/*
 * Keeps all of LootAnim's behavior unchanged and adds no members of its own.
 */
using UnityEngine;

public class FoodHut : LootAnim
{
}
