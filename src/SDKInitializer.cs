/*
 * Singleton that, on Start or through Asure, adds the AppLovin, Facebook and AppsFlyer initializer
 * components to its GameObject, once, guarded by Initialized.
 */
using UnityEngine;

public class SDKInitializer : Singleton<SDKInitializer>
{
    bool Initialized;

    public override void Awake()
    {
        base.Awake();
    }

    void Start()
    {

        if (!Initialized)
        {
            Init();
        }
    }

    public void Asure()
    {
        Start();
    }

    void Init()
    {
       Initialized = true;
       gameObject.AddComponent<AppLovinInitializer>();
       gameObject.AddComponent<FacebookInitializer>();
       gameObject.AddComponent<AppsFlyerInitializer>();
    }
}
