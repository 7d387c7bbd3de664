/*
 * Asset holding a list of unlockable profiles; it picks random ones and filters those whose
 * requirements a given Statistics meets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class  ProfileContainer<T> : ScriptableObject where  T : IUnlockable
{
    public List<T> profiles;

   public T GetRandom()
    {
        return profiles.GetRandom();
    }

    public List<T> GetRandom(int amount)
    {
        return profiles.GetRandom(amount);
    }
    public List<IUnlockableProfile> GetUnlockedProfiles(Statistics value)
    {
        // Items not implementing IUnlockableProfile become null entries through as.
        return profiles.Where(item => value.MetRequirements(item.GetUnlockRequirements()))
                       .Select(item=>item as IUnlockableProfile).ToList();
    }
}
