/*
 * Fixed tuning values grouped by area, including a quality lookup for island villagers.
 */
using UnityEngine;

public static class Settings
{
    public static class UI
    {
        public static int LEADERBOARDLENGHT = 4;
    }

    public static class Game
    {
        public static int MAXPLAYERS = 5;
    }

    public static class AI
    {
        public static int BOATMASK = 0;
        public static int PERSONMASK = 1;
    }

    public static class Quality
    {
        /// <summary>
        /// People shown by one villager: fewer villagers at lower quality.
        /// </summary>
        public static int GetIslandCharacterValue(QualityLevel level)
        {
            // The checks run from the highest level down, so Beautiful or above gives 10, Simple
            // or above but below Beautiful gives 25, and anything lower gives 50.
            if (level >= QualityLevel.Beautiful) return 10;
            if (level >= QualityLevel.Simple) return 25;
            return 50;
        }
    }
}
