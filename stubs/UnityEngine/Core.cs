// Stand-in for UnityEngine's runtime services (Time, Input, Screen, QualitySettings, PlayerPrefs,
// Application, Debug, JsonUtility), its attributes and enums, and the components and assets the
// scripts touch. Nothing is drawn, heard or animated: those types only hold their state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>
    /// Each Advance moves deltaTime, time and timeSinceLevelLoad forward by exactly fixedDeltaTime
    /// times timeScale, so deltaTime here is a fixed step and never the measured frame time it is
    /// in Unity.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance()
        {
            deltaTime = fixedDeltaTime * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = timeSinceLevelLoad = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Set by the host as the player's input; the *Down calls are true for one frame.</summary>
    public static class Input
    {
        static bool held, down;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 is reported in this stub, and every other button index always reads as not
        /// pressed, unlike Unity, which reports each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Not Unity API: the host presses or releases the left mouse button.</summary>
        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            held = pressed;
        }

        /// <summary>Not Unity API: the host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            down = false;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            held = down = false;
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }

    public static class QualitySettings
    {
        internal static int level = (int)QualityLevel.Good;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Application
    {
        /// <summary>The folder named by GAME_DATA_PATH, or a default under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boatgame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This stub only prints the URL to the console, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        public static void Quit() => Engine.Quit();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine("[Exception] " + e);
    }

    /// <summary>Public and [SerializeField] fields only, no properties, as Unity's serializer.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            for (var t = info.Type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }

    public enum Space { World = 0, Self = 1 }
    public enum FFTWindow { Rectangular = 0 }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction { }

    /// <summary>A scene load that waits for allowSceneActivation before it takes place.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Nothing is drawn, so there is nothing to batch.</summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    // ---- assets: blank placeholders, named ----
    public class Material : Object { public Material(string name = null) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name = null) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name = null) { this.name = name; } }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
    }

    public class Collision { }

    // ---- components that hold state only ----
    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub returns any Camera that FindObjectOfType finds and ignores the MainCamera tag
        /// that Unity's Camera.main requires.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[1];
        /// <summary>
        /// This getter returns the first shared entry itself, where Unity's Renderer.material hands
        /// the renderer its own copy of the material.
        /// </summary>
        public Material material { get => m_Materials.FirstOrDefault(); set => m_Materials[0] = value; }
        public Material[] materials { get => m_Materials; set => m_Materials = value; }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// This stub uses string.GetHashCode, which .NET randomizes per process, so ids are not
        /// stable across runs as Unity's hashes are.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        /// <summary>
        /// The trigger is ignored in this stub, so no animation state changes, unlike Unity.
        /// </summary>
        public void SetTrigger(int id) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        /// <summary>Nothing is heard, so the spectrum is silent.</summary>
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
    }

    public class AudioLowPassFilter : Behaviour
    {
        public AnimationCurve customCutoffCurve;
    }

    public class Rigidbody : Component { }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 Center => transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center);
        internal float Radius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal (Vector3 centre, Vector3 half) Box
        {
            get
            {
                var s = transform.lossyScale;
                var half = Vector3.Scale(s, size) / 2;
                return (transform.position + transform.rotation * Vector3.Scale(s, center), new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)));
            }
        }
    }
}
