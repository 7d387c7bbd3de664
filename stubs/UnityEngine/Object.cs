// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and ScriptableObject. Lifecycle, destruction and copying are run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name;
        /// <summary>
        /// A name never set reads as the type name here, whereas Unity gives a ScriptableObject
        /// made by CreateInstance an empty name.
        /// </summary>
        public string name { get => m_name ?? GetType().Name; set => m_name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj) => Engine.Root(obj).keep = true;

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The stub only runs the parameterless constructor and demands the new() constraint;
        /// Unity's CreateInstance has no such constraint and sends Awake and OnEnable to the new
        /// instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true, isAsset, keep, awakened;
        public int layer;
        public Transform transform { get; }

        public GameObject() : this(null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name ?? "New Game Object";
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            Attach(transform);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && !destroyed && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);
        public Scene scene => new Scene(Engine.Root(this).isAsset ? null : "scene");

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Deactivate(this);
            m_active = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && !Engine.loading) Engine.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => (c as Object));
        public T[] GetComponents<T>() => components.OfType<T>().Where(c => (c as Object)).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Depth-first, skipping objects whose own activeSelf is false.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!g.m_active || g.destroyed) return;
                found.AddRange(g.GetComponents<T>());
                foreach (var child in g.transform.children.ToList()) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awakened, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (awakened && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value);
        }

        /// <summary>
        /// When worldPositionStays is true, only position and rotation are kept and localScale is
        /// left as it was, whereas Unity also changes localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            m_parent?.children.Remove(this);
            m_parent = value;
            value?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Transform root => m_parent == null ? this : m_parent.root;

        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition);
            set
            {
                if (m_parent == null) { localPosition = value; return; }
                Vector3 s = m_parent.lossyScale;
                Vector3 p = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir);
        }
    }
}
