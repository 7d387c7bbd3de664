/*
 * Maps experience to a level, and to progress within that level, using an ascending list of
 * thresholds.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerLevelSettings", menuName = "PlayerlevelSettings")]
public class PlayerLevelSettings : ScriptableObject
{
    public List<float> Thresholds;

    public int GetPlayerLevel(float experience)
    {
        int i = 1;
        for (int x = 0; x < Thresholds.Count; x++)
        {
            // The level is one more than the index of the last threshold below experience: with
            // thresholds 0, 100, 300, experience 150 gives level 2 and experience 0 gives level 1.
            if (Thresholds[x] < experience) i = x +1;
        }
        return i ;
    }
    public (int, float) GetLevelAndProgress(float experience)
    {
        var level = GetPlayerLevel(experience);
        float progress = 1;
        // At the top level, progress stays 1; otherwise, experience 150 with 0, 100, 300 gives
        // (150-100)/(300-100) = 0.25.
        if (Thresholds.Count != level)
        {
            float targetScore = experience - Thresholds[level-1];
            float deltaScore =  Thresholds[level]-Thresholds[level-1];
            progress = targetScore / deltaScore;
        }

        return (level, progress); 
    }
}
