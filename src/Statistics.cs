/*
 * Serializable counters for a player's rounds, in-game events, loot, ads and daily streaks. Each
 * Log method bumps counters as play happens; Difference subtracts an earlier snapshot, while
 * MetRequirements and Requires compare the counters with a requirements object, as one yes/no or
 * as a list of shortfalls. CheckDate keeps the streak fields up to date. Dates live in long fields
 * holding DateTime.ToBinary values, because JsonUtility and the inspector serialize fields, not
 * DateTime properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Statistics
{
    [Header("Rounds")]
    [Space]
    public int GamesPlayed;
    public int GamesWon;
    public int GamesLost;

    [Header("In game events")]
    public int IslandsLooted;
    public int LeveledUp;
    public int TimesSank;
    public int BoatsSank;
    public int DriftersPeople;
    public int CratesCollected;

    [Header("Loot Collected")]
    public int PeopleObtained;
    public int FishCollected;

    [Header("Ads")]
    public int RewardVideosWatched;
    public int ForcedVideosWatched;

    [Header("retention Related")]
    public int longestStreak;
    public int currentStreak;

    /// <summary>
    /// Hidden because they hold raw ToBinary values; read and write them through startDate and
    /// lastPlayed.
    /// </summary>
    [HideInInspector]
    public long m_startDate;
    [HideInInspector]
    public long m_lastDate;

    /// <summary>
    /// Always the fixed name Stats, whatever the counter values.
    /// </summary>
    public string Target
    {
        get
        {
            return "Stats";
        }
    }

    /// <summary>
    /// A zero m_startDate decodes to default(DateTime), which CheckDate treats as a first launch.
    /// </summary>
    public DateTime startDate
    {
        get { return DateTime.FromBinary(m_startDate); }
        set { m_startDate = value.ToBinary(); }
    }
    public DateTime lastPlayed
    {
        get { return DateTime.FromBinary(m_lastDate); }
        set { m_lastDate = value.ToBinary(); }
    }


    /// <summary>
    /// Stamps both dates with the local current time, so CheckDate on a fresh object takes the
    /// within-a-day branch, not the first-launch one.
    /// </summary>
    public Statistics()
    {
        startDate = DateTime.Now;
        lastPlayed = DateTime.Now;
    }

    /// <summary>
    /// Copies every counter but currentStreak; with no call to this(), both date fields stay 0, so
    /// startDate reads as default.
    /// </summary>
    public Statistics(Statistics ur)
    {
        PeopleObtained = ur.PeopleObtained;
        FishCollected = ur.FishCollected;
        IslandsLooted = ur.IslandsLooted;
        LeveledUp = ur.LeveledUp;
        TimesSank = ur.TimesSank;
        BoatsSank = ur.BoatsSank;
        GamesPlayed = ur.GamesPlayed;
        GamesWon = ur.GamesWon;
        GamesLost = ur.GamesLost;
        DriftersPeople = ur.DriftersPeople;
        CratesCollected = ur.CratesCollected;
        RewardVideosWatched = ur.RewardVideosWatched;
        ForcedVideosWatched = ur.ForcedVideosWatched;
        longestStreak = ur.longestStreak;
    }

    /// <summary>
    /// Subtracts every counter but currentStreak field by field, e.g. FishCollected 30 now and 12
    /// in previous gives 18; a larger previous value gives a negative result. Its dates come from
    /// the parameterless constructor.
    /// </summary>
    public Statistics Difference(Statistics previous)
    {
        return new Statistics()
        {
            PeopleObtained = this.PeopleObtained - previous.PeopleObtained,
            FishCollected = this.FishCollected - previous.FishCollected,
            IslandsLooted = this.IslandsLooted - previous.IslandsLooted,
            LeveledUp = this.LeveledUp - previous.LeveledUp,
            TimesSank = this.TimesSank - previous.TimesSank,
            BoatsSank = this.BoatsSank - previous.BoatsSank,
            GamesPlayed = this.GamesPlayed - previous.GamesPlayed,
            GamesWon = this.GamesWon - previous.GamesWon,
            GamesLost = this.GamesLost - previous.GamesLost,
            DriftersPeople = this.DriftersPeople - previous.DriftersPeople,
            CratesCollected = this.CratesCollected - previous.CratesCollected,
            RewardVideosWatched = this.RewardVideosWatched - previous.RewardVideosWatched,
            ForcedVideosWatched = this.ForcedVideosWatched - previous.ForcedVideosWatched,
            longestStreak = this.longestStreak - previous.longestStreak
        }; 
    }

    /// <summary>
    /// Multi-line summary with CRLF breaks showing only people, fish and boats sunk.
    /// </summary>
    public string Score()
    {
        return $"Collected \r\nPeople: {PeopleObtained} \r\nFish : {FishCollected}  \r\n  \r\nBoats Sank: {BoatsSank}";
    }

    /// <summary>
    /// True only when each of the fourteen counters other than currentStreak reaches its
    /// requirement; FishCollected 10 against 12 fails even if all others pass.
    /// </summary>
    public bool MetRequirements(Statistics ur)
    {
        if (PeopleObtained >= ur.PeopleObtained
            && FishCollected >= ur.FishCollected
            && IslandsLooted >= ur.IslandsLooted
            && LeveledUp >= ur.LeveledUp
            && TimesSank >= ur.TimesSank
            && BoatsSank >= ur.BoatsSank
            && GamesPlayed >= ur.GamesPlayed
            && GamesWon >= ur.GamesWon
            && GamesLost >= ur.GamesLost
            && DriftersPeople >= ur.DriftersPeople
            && CratesCollected >= ur.CratesCollected
            && RewardVideosWatched >= ur.RewardVideosWatched
            && ForcedVideosWatched >= ur.ForcedVideosWatched
            && longestStreak >= ur.longestStreak)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds one UnlockValue of label, current value and required value for each counter below its
    /// requirement, checking the same fields as MetRequirements, so an empty list means the
    /// requirements are met. E.g. GamesWon 2 against 5 adds Times Won, 2, 5; FishCollected is
    /// labelled Food collected.
    /// </summary>
    public List<UnlockValue> Requires(Statistics BoatRequirements)
    {
        List<UnlockValue> missingOut = new List<UnlockValue>();
        if (GamesPlayed < BoatRequirements.GamesPlayed)
        {
            { missingOut.Add(new UnlockValue("Rounds Played", GamesPlayed, BoatRequirements.GamesPlayed)); }
        }
        if (GamesWon < BoatRequirements.GamesWon)
        {
            { missingOut.Add(new UnlockValue("Times Won", GamesWon, BoatRequirements.GamesWon)); }
        }
        if (GamesLost < BoatRequirements.GamesLost)
        {
            { missingOut.Add(new UnlockValue("Times Lost",GamesLost, BoatRequirements.GamesLost)); }
        }
        if (IslandsLooted < BoatRequirements.IslandsLooted)
        {
            {missingOut.Add(new UnlockValue("Islands Looted", IslandsLooted , BoatRequirements.IslandsLooted));}

        }
        if (LeveledUp < BoatRequirements.LeveledUp)
        {
            { missingOut.Add(new UnlockValue("Times Leveled Up" , LeveledUp, BoatRequirements.LeveledUp )); }

        }
        if (TimesSank < BoatRequirements.TimesSank)
        {
            { missingOut.Add(new UnlockValue("Times sank" , TimesSank , BoatRequirements.TimesSank)); }

        }
        if (BoatsSank < BoatRequirements.BoatsSank)
        {
            { missingOut.Add(new UnlockValue("Total Boats Sank" , BoatsSank, BoatRequirements.BoatsSank)); }

        }
        if (DriftersPeople < BoatRequirements.DriftersPeople)
        {
            { missingOut.Add(new UnlockValue("Drifters picked up",DriftersPeople, BoatRequirements.DriftersPeople )); }

        }
        if (CratesCollected < BoatRequirements.CratesCollected)
        {
            { missingOut.Add(new UnlockValue("Crates Picked up", CratesCollected, BoatRequirements.CratesCollected )); }

        }
        if (PeopleObtained < BoatRequirements.PeopleObtained)
        {
            {missingOut.Add(new UnlockValue("People collected", PeopleObtained , BoatRequirements.PeopleObtained)); }

        }
        if (FishCollected < BoatRequirements.FishCollected)
        {
            { missingOut.Add(new UnlockValue("Food collected", FishCollected, BoatRequirements.FishCollected)); }

        }
        if (RewardVideosWatched < BoatRequirements.RewardVideosWatched)
        {
            { missingOut.Add(new UnlockValue("Watched reward videos", RewardVideosWatched, BoatRequirements.RewardVideosWatched)); }

        }
        if (ForcedVideosWatched < BoatRequirements.ForcedVideosWatched)
        {
            { missingOut.Add(new UnlockValue("Watched forced ads", ForcedVideosWatched, BoatRequirements.ForcedVideosWatched)); }
        }
        if (longestStreak < BoatRequirements.longestStreak)
        {
            { missingOut.Add(new UnlockValue("Longest Streak", longestStreak, BoatRequirements.longestStreak)); }
        }
        return missingOut;
    }


    /// <summary>
    /// Each Log method here adds one to a single counter; nothing is saved by these methods.
    /// </summary>
    public void LogPlay()
    {
        GamesPlayed++;
    }

    public void LogWin()
    {
        GamesWon++;
    }

    public void LogLost()
    {
        GamesLost++;
    }

    public void LogIslandsLooted()
    {
        IslandsLooted++;
    }

    public void LogLeveledUp()
    {
        LeveledUp++;
    }

    public void LogTimesSank()
    {
        TimesSank++;
    }

    public void LogBoatsSank()
    {
        BoatsSank++;
    }

    public void LogDrifterCollected()
    {
        DriftersPeople++;
    }

    public void LogCratesCollected()
    {
        CratesCollected++;
    }

    /// <summary>
    /// Adds loot amounts rather than one per call: food goes to FishCollected, people to
    /// PeopleObtained.
    /// </summary>
    public void LogGain(Loot l)
    {
        FishCollected += l.food;
        PeopleObtained += l.people;
    }

    public void LogRewardVideosWatched()
    {
        RewardVideosWatched++;
    }

    public void LogForcedVideosWatched()
    {
        ForcedVideosWatched++;
    }

    /// <summary>
    /// Updates streaks from local time. E.g. started 5 days ago and last played 30 hours ago: Days
    /// truncates 30 hours to 1, so the return counts as in time and currentStreak becomes 5. A
    /// 48-hour gap gives 2 and restarts the streak.
    /// </summary>
    public void CheckDate()
    {
        if (startDate == default)
        {
            Debug.Log("First Time Started");
            // Chained assignment gives both dates the same DateTime.Now value.
            lastPlayed = startDate = DateTime.Now;
            currentStreak = 0;
            longestStreak = 0; 
        }
        else if (DateTime.Now.Subtract(lastPlayed).Days <= 1)
        {
            Debug.Log("Returned within a day");
            lastPlayed = DateTime.Now;
            // Counts whole days since startDate, not visits; 3 days 20 hours gives 3.
            currentStreak = DateTime.Now.Subtract(startDate).Days;
            longestStreak = Mathf.Max(currentStreak, longestStreak);
        }
        else
        {
            Debug.Log("returned to late");
            // longestStreak survives a late return; only currentStreak and both dates reset.
            currentStreak = 0;
            lastPlayed = startDate = DateTime.Now;
        }

    }
}
