// Stand-in for the Facebook SDK (Facebook.Unity), an outside service: Init marks the SDK initialized
// and calls back; ActivateApp and LogAppEvent print what they were given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Console.WriteLine("[Facebook] Init");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("[Facebook] ActivateApp");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Console.WriteLine($"[Facebook] LogAppEvent {logEvent}" + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => $"{p.Key}={p.Value}"))));
    }
}
