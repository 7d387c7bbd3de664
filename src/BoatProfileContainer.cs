/*
 * Creatable asset type that fixes ProfileContainer's type argument to BoatProfile.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Boat Container", menuName = "Content/Boat/Container")]
public class BoatProfileContainer : ProfileContainer<BoatProfile>
{


}
