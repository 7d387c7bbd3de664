// Stand-in for UnityEngine.Events: listener lists that are copied with their object, so a copied
// button calls the copied script.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Unlike Unity, listeners added by AddListener are serialized here, so Instantiate copies
        /// them.
        /// </summary>
        [SerializeField] List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke() => m_Calls.ToArray().ForEach(call => call());
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0) => m_Calls.ToArray().ForEach(call => call(arg0));
    }

    static class Calls
    {
        public static void ForEach<T>(this T[] calls, Action<T> action) => Array.ForEach(calls, action);
    }
}
