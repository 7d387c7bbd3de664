/*
 * Drifter that destroys itself after 15 seconds of physics time afloat. When a player collects it,
 * it logs a crate in the user's stats.
 */
using UnityEngine;

public class DriftingBox : Drifter
{
    float counter = 0;
    float MaxFloatTime=15;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        counter += Time.fixedDeltaTime;
        if (counter > MaxFloatTime)
            Destroy(gameObject);
    }

    public override void LogIfShould(bool isPlayer)
    {
        if (isPlayer)
        {
            GeneralManager.Instance.User.stats.LogCratesCollected();
        }
    }
}
