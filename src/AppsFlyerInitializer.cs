/*
 * In Start, sets the AppsFlyer key and app ID, then calls init with AppsFlyerTrackerCallbacks as
 * callback target; onAppOpenAttribution prints each attribution result received.
 */
using UnityEngine;


public class AppsFlyerInitializer : MonoBehaviour
{
    void Start()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
    }

    void Update()
    {
    }

    public void onAppOpenAttribution(string validateResult)
    {
        print("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution = " + validateResult);
    }

}
