/*
 * Singleton that owns the active User. Awake loads it through DataSerializer and, if nothing
 * loads, creates and saves a new one. It then subscribes SaveUser to every change the user
 * reports, updates the streak date and saves.
 */
using Facebook.Unity;
using UnityEngine;

public class GeneralManager : Singleton<GeneralManager>
{
    User ActiveUser;

    public User User
    {
        get
        {
            return ActiveUser;
        }
    }

    public override void Awake()
    {
        base.Awake();
        ActiveUser = new User();
        // A temporary User is built only to supply its Target for the load.
        ActiveUser  = DataSerializer.Deserialize<User>(ActiveUser.Target);
        if (ActiveUser == null)
        {
            ActiveUser = new User();
            DataSerializer.Serialize(ActiveUser);
        }
        ActiveUser.OnChangeMade += SaveUser;

        CheckStreak();
    }



    public void SaveUser()
    {
        DataSerializer.Serialize(ActiveUser);
    }

    public void CheckStreak()
    {
        ActiveUser.stats.CheckDate();
        SaveUser();
    }
}
