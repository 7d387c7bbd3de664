/*
 * Bundles a tutorial page with its callbacks. The tag gets a Tutorial_Complete_ prefix for logging
 * on completion, and the lines and sprites lists are copied. TutorialGame calls SetUp and Goal
 * without null checks; only Clear is null-checked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TutorialStep
{
    public bool Completed;

    public string tutorialTag = "";
    public List<string> lines = new List<string>();
    public List<Sprite> sprites = new List<Sprite>();
    public TutorialStep() { }

    public TutorialStep(SpriteContainer sc, Action setup = null, Func<bool> goal = null, Action clear = null)
    {
        this.tutorialTag = "Tutorial_Complete_" + sc.NameTag;
        this.lines = new List<string>(sc.lines);
        this.sprites = new List<Sprite>(sc.sprites);
        SetUp = setup;
        Goal = goal;
        Clear = clear;
    }

    public Action SetUp;
    public Func<bool> Goal;
    public Action Clear;
}
