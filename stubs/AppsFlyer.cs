// Stand-in for the AppsFlyer SDK, an outside attribution service: each call prints what it was given.
using System;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) => Console.WriteLine("[AppsFlyer] setAppsFlyerKey " + key);
    public static void setAppID(string appID) => Console.WriteLine("[AppsFlyer] setAppID " + appID);
    public static void init(string devKey, string callbackObject) => Console.WriteLine($"[AppsFlyer] init {devKey} {callbackObject}");
}
