/*
 * Serializable grouping of a name tag with lists of text lines and sprites.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpriteContainer
{
    public string NameTag;

    public List<string> lines;

    public List<Sprite> sprites;
}
