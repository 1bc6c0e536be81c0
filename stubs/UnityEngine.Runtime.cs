// Plain stand-in for the Unity engine's runtime services: Time, Input, Screen, Camera, Ray, Debug, Gizmos, the
// Android device's Java bridge (AndroidJavaObject, AndroidJavaClass), SortingLayer, Application, PlayerPrefs,
// Resources, the inspector attributes (SerializeField, HideInInspector, Tooltip, Header, Range, ExecuteInEditMode,
// RequireComponent), UnityEngine.SceneManagement (Scene, SceneManager, LoadSceneMode) and UnityEngine.Events
// (UnityAction, UnityEvent).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static void Clear() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
        /// <summary>
        /// Every frame lasts 0.02 seconds here, unlike Unity, where deltaTime follows the real
        /// frame time.
        /// </summary>
        internal static void Advance()
        {
            unscaledDeltaTime = frameTime;
            unscaledTime += frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        static Vector2 position, lastPosition;
        static bool down, wasDown;
        internal static void Clear() { position = lastPosition = Vector2.zero; down = wasDown = false; }
        internal static void Set(Vector2 p, bool d) { position = p; down = d; }
        internal static void EndFrame() { lastPosition = position; wasDown = down; }
        internal static Vector2 LastPosition => lastPosition;
        public static Vector3 mousePosition => position;
        /// <summary>
        /// Only button 0 is ever pressed in this stub, unlike Unity, where buttons 1 and 2 report
        /// the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !wasDown;
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && wasDown;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public float aspect => (float)Screen.width / Screen.height;
        public void Render() { }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        /// <summary>
        /// Every camera projects orthographically here, unlike Unity, which uses a perspective
        /// projection when the camera is not orthographic.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x * 2 - 1) * orthographicSize * aspect, c.y + (v.y * 2 - 1) * orthographicSize, c.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2, ((p.y - c.y) / orthographicSize + 1) / 2, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(p); return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("log " + message);
        internal static void LogError(object message) => Host.Print("error " + message);
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Plain stand-in for the Android device's Java bridge: the companion app is not installed on it, so
    /// getLaunchIntentForPackage finds no intent (null), as the device's package manager does, and starting a null
    /// intent throws.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T Call<T>(string method, params object[] args)
        {
            if (method == "getLaunchIntentForPackage") return default;
            return (T)(object)new AndroidJavaObject(method);
        }
        public void Call(string method, params object[] args)
        {
            if (method == "startActivity" && args[0] == null) throw new Exception("the intent is null");
        }
        public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject(field);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class SortingLayer
    {
        /// <summary>
        /// Every name gives 0 here, unlike Unity, which gives each sorting layer its own ID.
        /// </summary>
        public static int NameToID(string name) => 0;
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        /// <summary>The device stand-in: prints the address it would open, and opens nothing.</summary>
        public static void OpenURL(string url) => Host.Print("open " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out object v) && v is int i ? i : fallback;
        public static void SetInt(string key, int value) => values[key] = value;
        internal static void DeleteAll() => values.Clear();
        /// <summary>Host side: every saved pair, as the example's prefs command prints them.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    /// <summary>The project's resources: what the host registers by path, and for any other sound path a blank clip named after it.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            if (Registered.TryGetValue(path, out Object o)) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // An unregistered path gives a blank clip with the host's length for its name, or 1
            // second if it has none, and keeps it under that path; Unity instead returns null for
            // a missing resource.
            return Registered[path] = AudioClip.Create(name, Host.ClipLengths.TryGetValue(name, out float l) ? l : 1);
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static T[] LoadAll<T>(string path) where T : Object =>
            Registered.Where(p => p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => p.Value).OfType<T>().ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type m_Type; public RequireComponent(Type t) { m_Type = t; } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>Loads at the end of the frame: every root not kept is destroyed and the host's builder for the name runs.</summary>
        public static void LoadScene(string name) => Engine.pendingScene = name;
        public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(name);
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        internal static void ClearEvents() => sceneLoaded = null;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}
