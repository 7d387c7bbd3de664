/*
 * Aims a marker at a fish, island or enemy boat. Each SetPointerTo method swaps in the matching
 * material, activates the object and stores the target. Update turns the marker toward the target
 * every frame while one is set, and Awake caches the renderer the setters use.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public Transform lookatTarget;
    public Material islandMat;
    public Material FishMat;
    public Material EnemyMat;

    Renderer ren;
    private void Awake()
    {
        ren = GetComponent<Renderer>();
    }
    void Update()
    {
        if(lookatTarget!= null)
        transform.LookAt(lookatTarget);
    }

    public void SetPointer(Transform pointat)
    {
        lookatTarget = pointat;
    }
    public void SetPointerToFish(Fish pointat)
    {
        ren.material = FishMat;
        gameObject.SetActive(true);
        SetPointer(pointat.transform);
    }
    public void SetPointerToisland(Island pointat)
    {
        ren.material = islandMat;
        gameObject.SetActive(true);
        SetPointer(pointat.transform);
    }
    public void SetPointerToBoat(Boat pointat)
    {
        ren.material = EnemyMat;
        gameObject.SetActive(true);
        SetPointer(pointat.transform);
    }
}
