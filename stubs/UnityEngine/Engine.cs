// Stand-in for the Unity player loop. Not Unity API: the host registers its scenes by index, loads
// the first and steps frames; this file runs the lifecycle messages, coroutines, triggers, async
// continuations, destruction, scene loads and Instantiate's copy, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly LoopContext context = new LoopContext();
        static int? pendingScene;
        static (AsyncOperation op, int index)? pendingAsync;
        internal static bool loading;

        /// <summary>Set once Application.Quit has run; the host then ends.</summary>
        public static bool QuitRequested { get; internal set; }

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; }

        class LoopContext : SynchronizationContext
        {
            public readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
        }

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Loads scene index at once, as the player does with the first scene.</summary>
        public static void LoadScene(int index)
        {
            pendingScene = index;
            Flush();
        }

        /// <summary>Runs whole frames, each one fixed step long, until the given game time has passed.</summary>
        public static void Step(float seconds)
        {
            // Each frame is one fixedDeltaTime long, so every frame calls FixedUpdate exactly
            // once. Unity's frames vary in length and can run zero or several FixedUpdates each.
            // For example, with a 0.02 step, Step(1) runs 50 frames, and any positive time runs at
            // least one.
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Forgets every object, scene, time and input state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in SceneObjects().ToList()) MarkDestroyed(go);
            objects.RemoveAll(g => g.destroyed);
            scenes.Clear(); destroys.Clear(); routines.Clear(); touching.Clear();
            pendingScene = null; pendingAsync = null; loading = false; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload();
            Facebook.Unity.FB.IsInitialized = false;
            QualitySettings.level = (int)QualityLevel.Good;
            while (context.queue.TryDequeue(out _)) { }
        }

        static void Frame()
        {
            RunStarts();
            Time.Advance();
            Broadcast("FixedUpdate");
            Triggers();
            Broadcast("Update");
            RunRoutines();
            Drain();
            Broadcast("LateUpdate");
            Input.EndFrame();
            Flush(true);
        }

        /// <summary>Applies destroys, scene loads and first Starts at once, as after an input event.</summary>
        public static void Flush() => Flush(false);

        /// <summary>An async load activates only at the end of a frame.</summary>
        static void Flush(bool endOfFrame)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Drain();
            var due = destroys.Where(d => d.due <= Time.time).ToList();
            destroys.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
            objects.RemoveAll(g => g.destroyed);
            if (endOfFrame && pendingAsync is var (op, index) && op.allowSceneActivation)
            {
                pendingAsync = null;
                pendingScene = index;
            }
            if (pendingScene is int scene)
            {
                pendingScene = null;
                Load(scene);
            }
            RunStarts();
        }

        static void Drain()
        {
            int n = context.queue.Count;
            while (n-- > 0 && context.queue.TryDequeue(out var item)) Guard(() => item.Item1(item.Item2));
        }

        internal static void RequestScene(int index) => pendingScene = index;

        internal static AsyncOperation RequestSceneAsync(int index)
        {
            var op = new AsyncOperation();
            pendingAsync = (op, index);
            return op;
        }

        static void Load(int index)
        {
            foreach (var go in SceneObjects().Where(g => !Root(g).keep && g.transform.parent == null).ToList()) DestroyNow(go);
            destroys.RemoveAll(d => d.obj == null);
            Time.timeSinceLevelLoad = 0;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go, false);
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !Root(g).isAsset);

        internal static GameObject Root(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            return go.transform.root.gameObject;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        // ---- lifecycle ----

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void Activate(GameObject go, bool reenable = true)
        {
            if (loading) return;
            foreach (var g in Tree(go))
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components.ToList())
                {
                    if (!g.activeInHierarchy) break;
                    if (!c.awakened) Wake(c);
                    else if (reenable && c is Behaviour b && b.enabled) Send(c, "OnEnable");
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                    if (c.awakened && c is Behaviour b && b.enabled) Send(c, "OnDisable");
        }

        internal static void Wake(Component c)
        {
            if (c.awakened) return;
            c.awakened = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        static IEnumerable<Component> Live() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList()
                .Where(c => c.awakened && !c.destroyed && (c is not Behaviour b || b.enabled));

        static void RunStarts()
        {
            foreach (var c in Live().Where(c => !c.started).ToList())
            {
                if (c.started || !c.gameObject.activeInHierarchy) continue;
                c.started = true;
                Send(c, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var c in Live().Where(c => c.started && Find(c.GetType(), message, 0) != null).ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled)) Send(c, message);
        }

        /// <summary>Sends OnApplicationQuit to every live script.</summary>
        internal static void Quit()
        {
            foreach (var c in Live().ToList()) Send(c, "OnApplicationQuit");
            QuitRequested = true;
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name, args), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return messages[(type, name, args)] = found;
        }

        /// <summary>Calls a message method found by name, private or inherited; an exception is logged, as Unity does.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            var method = Find(c.GetType(), name, args.Length);
            if (method == null) return;
            SynchronizationContext.SetSynchronizationContext(context);
            Guard(() => method.Invoke(c, args));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            // Only WaitForSeconds delays a routine here. Any other yielded value resumes it on the
            // next frame after Update, including a nested coroutine or IEnumerator,
            // WaitForEndOfFrame or WaitForFixedUpdate; Unity would wait for a nested coroutine to
            // finish and resume the others at their own points in the frame.
            if (!more) routines.Remove(r);
            else r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time >= r.until) Advance(r);
            }
        }

        // ---- triggers ----

        static void Triggers()
        {
            var colliders = Live().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Every pair of live colliders on different objects is tested. There is no check for
            // isTrigger, a Rigidbody or the layer collision matrix, though Unity needs a trigger
            // and a Rigidbody in the pair before it sends trigger messages.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                foreach (var s in a.GetComponents<MonoBehaviour>()) if (a && b) Send(s, "OnTriggerEnter", b);
                foreach (var s in b.GetComponents<MonoBehaviour>()) if (a && b) Send(s, "OnTriggerEnter", a);
            }
            // Pairs that stop overlapping are simply dropped, so only OnTriggerEnter is ever sent;
            // Unity also sends OnTriggerStay and OnTriggerExit.
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.Center, sb.Center) < sa.Radius + sb.Radius;
            if (a is SphereCollider s1 && b is BoxCollider b1) return SphereBox(s1, b1);
            if (a is BoxCollider b2 && b is SphereCollider s2) return SphereBox(s2, b2);
            var (ac, ah) = ((BoxCollider)a).Box;
            var (bc, bh) = ((BoxCollider)b).Box;
            return Math.Abs(ac.x - bc.x) < ah.x + bh.x && Math.Abs(ac.y - bc.y) < ah.y + bh.y && Math.Abs(ac.z - bc.z) < ah.z + bh.z;
        }

        static bool SphereBox(SphereCollider s, BoxCollider b)
        {
            var (c, h) = b.Box;
            var p = s.Center;
            var closest = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
            return Vector3.Distance(closest, p) < s.Radius;
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj is GameObject || obj is Component) destroys.Add((obj, Time.time + t));
            else if (obj != null) obj.destroyed = true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c)
            {
                if (c is Behaviour b && b.enabled && c.awakened && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                if (c.awakened) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (var g in Tree(go).ToList())
                foreach (var comp in g.components.ToList())
                    if (comp.awakened) Send(comp, "OnDestroy");
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            routines.RemoveAll(r => r.owner.destroyed);
        }

        // ---- Instantiate: a copy as Unity's serializer makes it ----

        /// <summary>Not Unity API: a new prefab, an asset that is never in a scene and has no lifecycle.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is not (GameObject or Component))
                return original;
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && pair.Key is not Transform) CopyFields(from, pair.Value, typeof(Component), map, 0);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position is Vector3 p) copy.transform.position = p;
            if (rotation is Quaternion r) copy.transform.rotation = r;
            if (copy.activeInHierarchy && !loading) Activate(copy, false);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false) { layer = source.layer, m_active = source.m_active };
            Register(copy);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map, int depth)
        {
            for (var t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
                }
        }

        static bool Serializable(Type t, bool element = false)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (element && typeof(Delegate).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType(), true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], true);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out var mapped) ? mapped : value;
            // Delegates held in arrays or lists are kept, and any bound to an object inside the
            // copied tree are rebound to its copy. Unity's serializer does not keep delegates, so
            // in Unity runtime listeners do not follow a clone.
            if (value is Delegate d)
                return d.Target is Object target && map.TryGetValue(target, out var to) ? Delegate.CreateDelegate(d.GetType(), to, d.Method) : d;
            // A struct is returned unchanged, so an object reference inside a serializable struct
            // still points into the original tree; Unity remaps such references to the clone.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsValueType) return value;
            if (depth > 10) return value;
            if (type.IsArray)
            {
                var source = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
                var array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) array.SetValue(CopyValue(source.GetValue(i), type.GetElementType(), map, depth + 1), i);
                return array;
            }
            if (value is IList list || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                var element = type.GetGenericArguments()[0];
                if (value != null) foreach (var item in (IList)value) copy.Add(CopyValue(item, element, map, depth + 1));
                return copy;
            }
            var made = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            if (value != null) CopyFields(value, made, typeof(object), map, depth + 1);
            return made;
        }
    }
}
