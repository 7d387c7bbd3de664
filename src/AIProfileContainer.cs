/*
 * Creatable asset type that fixes ProfileContainer's type argument to AICharacteristics.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "AI Container", menuName = "Content/AI/Container")]
public class AIProfileContainer : ProfileContainer<AICharacteristics>
{


}
