/*
 * Adds this component to the singleton AdHandler as an IAdProfider when Unity calls Awake, once
 * per component instance.
 */
using UnityEngine;

public class AppLovinInitializer : MonoBehaviour,IAdProfider
{



    private void Awake()
    {
        Singleton<Galnovo.ADSystem.AdHandler>.Instance.Add(this);
    }

    public void PreloadReward()
    {
       
    }

    public void PreloadInterstitial()
    {

    }

    public void ShowReward()
    {
    }

    public void ShowForced()
    {
    }

    void OnCallBack()
    {
    }
  
}
