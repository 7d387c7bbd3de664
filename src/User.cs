/*
 * Serializable player profile holding the name, rank, statistics, currency, skin and archipelago,
 * stored under the name given by Target. The Name, SkinID and Archipelago setters raise
 * OnChangeMade, and so do LogPlay, LogWin and LogLost, so listeners can react to edits. The event
 * itself is not serialized. LogWin and LogLost send an event to the EventLogger before updating
 * stats.
 */
using System;
using System.Collections.Generic;
using Galnovo.Events;
using UnityEngine;

[Serializable]
public class User : IFileName
{
    [NonSerialized]
    public Action OnChangeMade;
    [SerializeField]
    private string m_name;
    public string Name
    {
        get
        {
            return m_name; 
        }
        set {
            m_name = value;
            OnChangeMade?.Invoke();
        }
    }


    public int Rank;
    public Statistics stats;
    public int PremiumCurrency;
    [SerializeField]
    private int m_SkinID;
    [SerializeField]
    private int m_Archipelago;
    public int SkinID
    {
        get { return m_SkinID; }
        set
        {
            m_SkinID = value;
            OnChangeMade?.Invoke();
        }
    }

    public int Archipelago
    {
        get { return m_Archipelago; }
        set
        {
            m_Archipelago = value;
            OnChangeMade?.Invoke();
        }
    }

    public User()
    {
        m_name = "New Player";
        Rank = 0;
        stats = new Statistics();
        PremiumCurrency = 0;
        // Goes through the setter, but a new object has no subscribers yet.
        SkinID = 0;
    }
    /// <summary>
    /// Sets only the name, so stats stays null until it is assigned elsewhere. AddLoot and the
    /// unlock checks depend on stats.
    /// </summary>
    public User(string username)
    {
        m_name = username;
    }

   

    /// <summary>
    /// Unlike the other logging methods, this one does not raise OnChangeMade.
    /// </summary>
    public void AddLoot(Loot l)
    {
        stats.LogGain(l);
    }


    public void LogPlay()
    {
        stats.LogPlay();
        OnChangeMade?.Invoke();
    }

    public string Target => "User.thi";
    internal bool HasUnlocked(IUnlockable profile)
    {
        return stats.MetRequirements(profile.GetUnlockRequirements());
    }

    internal List<UnlockValue> GetUnlockProgress(IUnlockable profile)
    {
        return stats.Requires(profile.GetUnlockRequirements());
    }

    internal void LogWin()
    {
        
        Singleton<EventLogger>.Instance.Log("won_round");
        stats.LogWin();
        OnChangeMade?.Invoke();
    }

    internal void LogLost()
    {
        Singleton<EventLogger>.Instance.Log("lost_round");
        stats.LogLost();
        OnChangeMade?.Invoke();
    }
}
