/*
 * Acts as a stationary, always-valid loot source. It reports 1000 food to AI scoring, hands out
 * any requested food and no people, and tells a touching player boat it has arrived.
 */
using UnityEngine;

public class Fish : MonoBehaviour, ILootable
{

    private void OnTriggerEnter(Collider other)
    {
        BoatClicker BC = other.GetComponent<BoatClicker>();
        if(BC)
        {
            BC.OnDestinationReached(this);
        }
    }
    public Loot GetLoot(Loot maxGet) => new Loot(maxGet.food, 0);

    public bool MayMove() => false;

    public bool IsValidTarget(Boat _boat) => true;

    public bool LootSuccesfull(Boat _boat) => true;

    public Vector3 GetLocation() => transform.position;

    public GameObject GetGameObject() => gameObject;

    public Loot CheckLoot() => new Loot(1000, 0);

    public void LogIfShould(bool isPlayer)
    {
    }
}
