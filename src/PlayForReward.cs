/*
 * Plays the people and fish timelines when the object is enabled and invokes the stored callback
 * when it is disabled. SetTimeLines must run before enabling for its flags to apply.
 */
using UnityEngine;
using UnityEngine.Playables;

public class PlayForReward : MonoBehaviour
{
    public PlayableDirector pdFish;
    public PlayableDirector pdPeople;


    bool hasFish;
    bool hasPeople;

    private System.Action  AnimComplete;

    public void SetTimeLines(bool fish , bool people , System.Action callback= null)
    {
        AnimComplete = callback;
        hasFish = fish;
        hasPeople = people;
    }

    private void OnEnable()
    {
        if(hasPeople)
            pdPeople.Play();
        if(hasFish)
        pdFish.Play();
    }
    private void OnDisable()
    {
        AnimComplete?.Invoke();
        Debug.Log("end");
    }
}
