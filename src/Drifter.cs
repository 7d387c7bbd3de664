/*
 * Floating pickup that registers with TargetManager on Awake and unregisters when destroyed. Set
 * gives it loot, a random heading and a small push. Each physics step it drifts forward at a fixed
 * speed while its first child bobs. When collected it hands over a copy of its loot and destroys
 * itself, and its validity checks accept any boat.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class Drifter : MonoBehaviour,ILootable
{
    Loot loot;
    float bobSpeed = 5, bobHeight = 4;
    float MAXSPEED = 2;
    float timeoffset;
    Transform child;

    protected virtual void Awake()
    {
        TargetManager.instance.AddDrifter(this);
        this.gameObject.AddComponent<Rigidbody>();
        // Bobbing moves only this first child, so the object needs at least one child.
        child = transform.GetChild(0);
        // A random phase between 0 and pi keeps nearby drifters from bobbing in step.
        timeoffset = Random.value * Mathf.PI;
    }

    public void Set(Vector3 direction, Loot l)
    {
        loot = l;
        transform.rotation = Quaternion.Euler(Vector3.up* Random.value * 360);
        // Translate works in local space after the rotation above, moving 2 to 3 units along
        // direction.
        transform.Translate(direction * (2 + Random.value));
    }

    protected virtual void FixedUpdate()
    {
        transform.Translate(Vector3.forward * MAXSPEED * Time.deltaTime,Space.Self);
        // The amplitude is 1 / bobHeight, so with 4 the child swings 0.25 units around its rest
        // point.
        child.localPosition = Vector3.up * (Mathf.Sin(timeoffset + Time.time * bobSpeed)/ bobHeight);
    }

    public Loot GetLoot(Loot _maxGet)
    {
        // _maxGet is not consulted; the whole loot is copied before the object is destroyed.
        Loot _return = new Loot(loot);
        Destroy(this.gameObject);
        return _return;
    }

    public bool MayMove()
    {
        return true;
    }

    public bool LootSuccesfull(Boat _boat)
    {
        return true;
    }

    public bool IsValidTarget(Boat _boat)
    {
        return true;
    }

    void OnCollisionEnter(Collision collision)
    {
        
    }

    public virtual void HandleArival()
    {
        Destroy(this.gameObject);
    }

    public Vector3 GetLocation()
    {
        return transform.position;
    }

    private void OnDestroy()
    {
        TargetManager.instance.RemoveDrifter(this);
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public Loot CheckLoot()
    {
        return loot;
    }

    public virtual void LogIfShould(bool isPlayer)
    {
        
    }
}
