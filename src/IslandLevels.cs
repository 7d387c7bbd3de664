using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IslandLevel Settings", menuName = "IslandLevels")]
public class IslandLevels : ScriptableObject
{
    public GameObject person;
    public List<int> PeopleThresholds = new List<int>();
    public List<int> FoodThresholds = new List<int>();

    /// <summary>
    /// Level is one more than the index of the highest threshold both people and food pass, and at
    /// least 1; FoodThresholds must be at least as long as PeopleThresholds.
    /// </summary>
    public int GetPersonLevel(int People, int food)
    {
        int i= 1;
        for (int x = 0; x < PeopleThresholds.Count; x++)
        {
            // Leveling stops at the first threshold where either people or food has not passed it.
            if (PeopleThresholds[x] >= People || FoodThresholds[x] >= food) break;
            i = x + 1;
        }
        return i;
    }
}
