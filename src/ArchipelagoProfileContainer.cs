/*
 * Creatable asset type that fixes ProfileContainer's type argument to Archipelago.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Argipelago Container", menuName = "Content/Argipelago/Container")]
public class ArchipelagoProfileContainer : ProfileContainer<Archipelago>
{


}
