/*
 * Creates objects the way the editor does by hand: each helper makes a named GameObject, can
 * parent it, adds a component and returns the result so the caller can keep setting it up. Add,
 * Label and Press all go through Make. Asset creates a named ScriptableObject instance.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>What the editor does by hand: objects with a name, a parent and components.</summary>
    public static class Build
    {
        public static GameObject Make(string name, Component parent = null, bool active = true, Vector3 at = default)
        {
            var go = new GameObject(name);
            // Parenting with worldPositionStays false keeps local values, so the localPosition set
            // next is measured from the parent.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = at;
            go.SetActive(active);
            return go;
        }

        public static GameObject Make(string name, GameObject parent, bool active = true, Vector3 at = default) =>
            Make(name, parent.transform, active, at);

        public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component =>
            Make(name, parent, active).AddComponent<T>();

        public static Text Label(string name, GameObject parent, string text = "")
        {
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Button Press(string name, GameObject parent, params UnityAction[] calls)
        {
            var button = Add<Button>(name, parent);
            // Listeners are added in the order given, so a click runs them in that order.
            foreach (var call in calls) button.onClick.AddListener(call);
            return button;
        }

        public static T Asset<T>(string name) where T : ScriptableObject, new()
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }
    }
}
