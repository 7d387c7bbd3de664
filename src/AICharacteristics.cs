/*
 * Holds per-profile AI tuning. AIPlayer uses Greed as a cargo fill threshold and Anger to weight
 * boat targets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AI Profile", menuName = "Content/AI/Profile")]
public class AICharacteristics : ScriptableObject, IUnlockable
{
    public string name;

    public float Greed;
    public float Anger;
    public float Anxious;
    public float TargetPrefence;

    public Statistics GetUnlockRequirements() => null;
}
