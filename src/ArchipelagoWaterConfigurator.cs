/*
 * Makes sure its object carries both a BoxCollider and a NavMeshSurface component.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(BoxCollider),typeof(NavMeshSurface))]
public class ArchipelagoWaterConfigurator : MonoBehaviour
{
    void Start()
    {
    }

    public void StyleTo(Archipelago archipelago)
    {
       

    }
}
