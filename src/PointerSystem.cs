/*
 * Drives a boat's on-screen direction markers: one home pointer and five pointers to the nearest
 * targets. The target pool is built once from the session's islands and fish, minus this boat and
 * its home, and is topped up on each read with the player targets from TargetManager, then sorted
 * by distance. Activate must run first; every fifth physics step after that, the pointers are
 * reassigned in distance order and any left over are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PointerSystem : MonoBehaviour
{
    Island _HomeLocation;
    private List<Pointer> pointers = new List<Pointer>();
    public GameObject HomePointer;
    public GameObject TargetPointer;
    public GameObject EnemyPointer;
    private Boat b;
    private List<ILootable> m_allTargets;

    public IEnumerable<ILootable> Targets
    {
        get
        {
            // The island and fish list is cached on first read, so islands or fish added to the
            // session later are not included.
            if (m_allTargets == null)
            {
                m_allTargets = new List<ILootable>();
                m_allTargets.AddRange(GameSession.CurrentSession.islandSpawner.islands);
                m_allTargets.AddRange(GameSession.CurrentSession.islandSpawner.fish);
                m_allTargets.Remove(b);
                m_allTargets.Remove(b.homeLocation);
            }
            // The cache is copied because player targets change each read and must not build up in
            // the cached list.
            var allTargets = new List<ILootable>(m_allTargets);
            allTargets.AddRange(TargetManager.instance.GetPlayerTargets());
            allTargets.Remove(b);
            // Nearest first, so the five pointers go to the closest valid targets.
            return allTargets.OrderBy((item) => Vector3.Distance(transform.position, item.GetLocation()));
        }
    }
  private void Awake()
  {
    b = GetComponent<Boat>();
  }

    public void Activate(Island home)
    {
    _HomeLocation = home;
    // Until this flag is set, FixedUpdate does no pointer work, so pointers exist before they are
    // updated.
    mayUpdate = true;
    Instantiate(HomePointer, transform).GetComponent<Pointer>().SetPointer(_HomeLocation.transform);
    for (int x = 0; x < 5; x++)
    {
      pointers.Add(Instantiate(TargetPointer, transform).GetComponent<Pointer>());
    }

  }

    bool mayUpdate;

    private void FixedUpdate()
    {
        if (mayUpdate)
        {
            count++;
            // Runs HandlePointer on every fifth physics step and resets the count, which keeps the
            // distance sort off most steps.
            if (count % 5 == 0)
            {
                count = 0;
                HandlePointer();
            }
    }
    }

    int count;

    private void HandlePointer()
    {
    int index = 0;
        foreach (var item in Targets)
        {
      if (item.GetGameObject() == null)
      {
        Debug.Log("item no game object");
      }

        // This check sits inside the loop, so with no home set the method returns before it hides
        // any pointer.
        if (_HomeLocation == null)
        {
            Debug.Log("no home location");
            return;
        }
      if (item.GetGameObject() != null)
      {
        if (item is Island)
        {
          pointers[index].SetPointerToisland(item as Island);
          index++;
        }
        else if (item is Fish)
        {

          pointers[index].SetPointerToFish(item as Fish);
          index++;

        }
        else if (item is Boat )
        {
                    // Boats only use a pointer while their object is active; inactive boats are
                    // skipped without using up a slot.
                    if ( item.GetGameObject().activeSelf)
                    {
                        pointers[index].SetPointerToBoat(item as Boat);
                        index++;
                    }
                }
            }
      // Five pointers exist, so assignment stops once all five are used.
      if (index >= 5)
      {
        return;
      }
    }
    if (index < 5)
    {
      // Pointers without a target this pass are hidden; for example, three valid targets leave
      // pointers 3 and 4 hidden.
      for (int x = index; x < 5; x++)
      {
        pointers[x].gameObject.SetActive(false);
      }
    }
  }
}
