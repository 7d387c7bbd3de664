/*
 * Creates two child points, 5 units ahead of and 5 units behind this object, which TutorialGame
 * uses to place the two weak boats.
 */
using UnityEngine;

public class TutorialNode : MonoBehaviour
{
    public Transform node1, node2;

    void Awake()
    {
        GameObject n1 = new GameObject("node1");
        n1.transform.parent = transform;
        n1.transform.localPosition = Vector3.forward * 5;
        this.node1 = n1.transform;

        GameObject n2 = new GameObject("node2");
        n2.transform.parent = transform;
        n2.transform.localPosition = Vector3.back * 5;
        this.node2 = n2.transform;
    }
}
