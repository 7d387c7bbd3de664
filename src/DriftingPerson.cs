/*
 * Drifter that turns to face its assigned island each step before drifting forward. It lingers one
 * second after arrival, and logs a collected drifter when a player picks it up.
 */
using UnityEngine;

public class DriftingPerson : Drifter
{
    public Animator Anim;
    Transform currentTarget;
    Island[] nearbyIslands;

    void Start()
    {
    }

    protected override void FixedUpdate()
    {
        // currentTarget must be set through SetSwimDestination before the first physics step. The
        // look point is flattened to height 0 so the person stays level.
        transform.LookAt(new Vector3(currentTarget.position.x, 0, currentTarget.position.z));
        base.FixedUpdate();
    }

    internal void SetSwimDestination(Island island)
    {
        currentTarget = island.transform;
        
    }

    private void OnDrawGizmosSelected()
    {
        if (currentTarget!=null)
        Gizmos.DrawLine(transform.position, currentTarget.transform.position);
    }

    public override void HandleArival()
    {
        Destroy(gameObject,1f);
    }

    public override void LogIfShould(bool isPlayer)
    {
        if (isPlayer)
        {
            GeneralManager.Instance.User.stats.LogDrifterCollected();
        }
    }
}
