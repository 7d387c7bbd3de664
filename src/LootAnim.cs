/*
 * Controls a timeline on AnimObject. Awake plays it and stops it at once, SetEnable plays it, and
 * SetShirt passes an island to every ShirtAnimSwitcher under AnimObject.
 */
using UnityEngine;
using UnityEngine.Playables;

public class LootAnim : MonoBehaviour
{
    public GameObject AnimObject;
    PlayableDirector pb;
    void Awake()
    {
        pb = AnimObject.GetComponent<PlayableDirector>();
        pb.Play();
        pb.Stop();
    }

    public void SetShirt(Island i)
    {
        foreach (ShirtAnimSwitcher sas in AnimObject.GetComponentsInChildren<ShirtAnimSwitcher>())
        {
            sas.SetIsland(i);
        }
    }

    public void SetEnable()
    {
        pb.Play();
    }

    public void SetDisable()
    {
        
    }
}
