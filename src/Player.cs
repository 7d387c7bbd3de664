/*
 * Holds one participant's name, colours, boat, island, lives and experience, and turns them into
 * score and level events. Die spends a life and then either respawns the boat or raises OnDeath.
 * HandleExperienceGained adds experience, reports it, and raises OnLevelUP when
 * PlayerLevelSettings returns a higher level.
 */
using System;
using UnityEngine;

[Serializable]
public class Player 
{
    public string playerName;
    public Color playerColor;
    public Material Logo;

    public Boat Boat;
    public Island Island;

    public float experience;
    int currentLevel = 1;
    public int Lives = 1;
    public int GetCurrentLevel => currentLevel;

    public Action<float> OnExperienceChanged;
    public Action<string> OnDeath;
    public Action OnLevelUP;
    public Action OnWin;

    public bool IsAlive => Lives > 0;
    public bool HasQuit;

    public Player()
    {
    }
    public Player(string text)
    {
        playerName = text;
    }

    public void Die(string reason)
    {
        Lives--;
        if (IsAlive) Boat.SpawnAtIsland();
        else OnDeath?.Invoke(reason);
    }


    public float GetTotalScore()
    {
        if (HasQuit) return 0;
        // Example: island loot of 3 people and 5 food scores (12+10)×2=44, a boat holding 1 person
        // scores 4, and 10.5 experience brings the total to 58.5, rounded up to 59; a player who
        // quit scores 0.
        return Mathf.CeilToInt(EvaluateLoot(Island.Island_Loot, 2) + EvaluateLoot(Boat.Inventory, 1) + experience);
    }

    public float EvaluateLoot(Loot l, float modifier)
    {
        return (l.people * 4 + l.food * 2) * modifier;   
    }

    public void HandleExperienceGained(float obj)
    {
        experience += obj;
        OnExperienceChanged?.Invoke(experience);
        int levelCheck = ScriptableSettingsContainer.instance.playerLevelSettings.GetPlayerLevel(experience);
        // The level only rises; a jump of several levels sets the new level at once and fires
        // OnLevelUP once.
        if(currentLevel < levelCheck)
        {
            currentLevel = levelCheck;
            OnLevelUP?.Invoke();
        }
    }
}
