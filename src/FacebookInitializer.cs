using UnityEngine;
using Facebook.Unity;
using Galnovo.Events;

public class FacebookInitializer : MonoBehaviour, IEventLogger
{ 


    /// <summary>
    /// FB.Init must run once. If the SDK is already up, only app activation is signalled.
    /// </summary>
    private void Awake()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
       
    }
  
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            // Registers with EventLogger only after a successful init, so logged events reach an
            // initialized SDK.
            Singleton<EventLogger>.Instance.Add(this);
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // Freezes game time while the Facebook overlay hides the game and restores it on return.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }


    public async void LogEvent(string eventName)
    {
        FB.LogAppEvent(eventName);
    }
}
