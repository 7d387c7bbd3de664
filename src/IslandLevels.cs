using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IslandLevel Settings", menuName = "IslandLevels")]
public class IslandLevels : ScriptableObject
{
    public GameObject person;
    public List<int> PeopleThresholds = new List<int>();
    public List<int> FoodThresholds = new List<int>();

    /// <summary>
    /// Level stays at 1 until both people and food pass threshold 0; FoodThresholds must be at
    /// least as long as PeopleThresholds.
    /// </summary>
    public int GetPersonLevel(int People, int food)
    {
        int i= 1;
        for (int x = 0; x < PeopleThresholds.Count; x++)
        {
            // Leveling stops at the first threshold where either people or food has not passed it.
            if (PeopleThresholds[x] >= People || FoodThresholds[x] >= food) break;
            i = x;
        }
        return i;
    }
}
