/*
 * Base class for boat controllers. Update runs MovementUpdate each frame only while MayUpdate is
 * true. ForceMovement sends the NavMeshAgent, which subclasses create in Awake, to a position.
 */
using UnityEngine;
using UnityEngine.AI;

public abstract class Controller : MonoBehaviour
{
    public Island[] nearByIslands;
    public NavMeshAgent agent;
    public bool MayUpdate = true;
    public virtual void HandleLevelUp()
    {

    }

    public virtual void HandleDeath(string deathNote = "") { }
    
    public void Update()
    {
        if (MayUpdate)
        {
            MovementUpdate();
        }
    }
    protected virtual void MovementUpdate()
    {

    }

    /// <summary>
    /// Forces a movement order.
    /// </summary>
    /// <param name="moveToPosition"></param>
    public void ForceMovement(Vector3 moveToPosition)
    {
        agent.SetDestination(moveToPosition);
    }
}
