/*
 * Asset holding two lists of SpriteContainer entries, one general, one for special events.
 */
using UnityEngine;
using System.Collections.Generic;



[CreateAssetMenu(fileName = "Tutorial Settings", menuName = "TutorialSettings")]
public class TutorialSettings : ScriptableObject
{
    public List<SpriteContainer> sprites;
    public List<SpriteContainer> SpecialEvents;
}
