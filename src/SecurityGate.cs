/*
 * LootAnim subclass adding no members, so it behaves as LootAnim.
 */
using UnityEngine;

public class SecurityGate : LootAnim
{

}
