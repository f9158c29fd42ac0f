// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio, UnityEngine.SceneManagement): only the
// members the game's scripts call, run as the engine runs them, plus Host, the engine's own side that the
// example and the tests drive (frames, scenes' objects). No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// This destroys at once: the object leaves Host.objects and its scripts are destroyed now,
        /// unlike Unity, which delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Host.objects.Remove(go);
                foreach (var c in go.comps.ToArray()) Destroy(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.comps.Remove(c);
                (c as Behaviour)?.Sync();
            }
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> comps = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
            foreach (var b in GetComponents<Behaviour>()) b.Sync();
        }

        /// <summary>Wakes the script at once, unless a scene is being built: then it wakes with the scene.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            if (!Host.loading) (c as Behaviour)?.Sync();
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.active && o.tag == tag).ToArray();

        public void SendMessage(string method, object value = null)
        {
            var receivers = GetComponents<MonoBehaviour>().Where(b => active && b.Find(method) != null).ToArray();
            if (receivers.Length == 0) Debug.Log("SendMessage " + method + " has no receiver on " + name);
            foreach (var b in receivers) b.Call(method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true, awoken, live;
        internal bool started;
        public bool enabled { get => on; set { on = value; Sync(); } }
        internal bool isLive => live;
        /// <summary>
        /// Only the object's own active flag counts here. In Unity a script is also inactive when
        /// any parent is, which this stub ignores.
        /// </summary>
        bool Active => !destroyed && !gameObject.destroyed && gameObject.activeSelf;

        // Awake once the object is first active, then OnEnable/OnDisable whenever the script turns on or off.
        internal void Sync()
        {
            if (Active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool want = Active && on;
            if (want == live) return;
            live = want;
            Call(want ? "OnEnable" : "OnDisable");
        }

        internal MethodInfo Find(string method) =>
            GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>Calls a message, private ones too; an exception is logged and the caller goes on.</summary>
        internal object Call(string method, object value = null)
        {
            var m = Find(method);
            if (m == null) return null;
            try
            {
                var p = m.GetParameters();
                return m.Invoke(this, p.Length == 0 ? null : new[] {
                    value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) : value });
            }
            catch (Exception e)
            {
                Debug.Log("Exception in " + GetType().Name + "." + method + ": " + (e.InnerException ?? e).Message);
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, body = routine };
            Host.routines.Add(r);
            r.Step();
        }
    }

    class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal float wait;
        internal bool done;

        internal void Step()
        {
            done = !body.MoveNext();
            wait = body.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The engine's own side: the loaded objects and the frame loop.</summary>
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
        internal static bool loading, inFrame;

        internal static Behaviour[] Behaviours() => objects.ToArray().SelectMany(o => o.GetComponents<Behaviour>())
            .OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToArray();

        /// <summary>One frame of the given length, with these keys released in it.</summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Time.deltaTime = seconds * Time.timeScale;
            released = new HashSet<KeyCode>(keys);
            inFrame = true;
            var waiting = routines.ToArray();
            // A script that another's Start turns on starts in the same frame.
            for (Behaviour[] toStart; (toStart = Behaviours().Where(x => x.isLive && !x.started).ToArray()).Length > 0;)
            {
                foreach (var b in toStart.Where(x => x.isLive))
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (var b in Behaviours().Where(x => x.started)) if (b.isLive) b.Call("Update");
            foreach (var r in waiting)
            {
                if (r.owner == null || !r.owner.gameObject.activeSelf) r.done = true;
                else if (!r.done && (r.wait -= Time.deltaTime) <= 0) r.Step();
            }
            routines.RemoveAll(r => r.done);
            released.Clear();
            inFrame = false;
            if (SceneManager.pending is int scene) SceneManager.LoadScene(scene);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { None, Space, Return, Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Host.released.Contains(key);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360, s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        // The engine's order: about Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
            Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        /// <summary>
        /// This only adds to the parent's list. Unlike Unity, the child is not removed from an
        /// earlier parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Collider : Component { }

    public class Collision
    {
        public Transform transform;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Mathf
    {
        public static float Log10(float f) => MathF.Log10(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values are kept in memory only and are lost when the process ends, unlike Unity,
        /// which writes preferences to disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This only raises quitting and returns, unlike a Unity player, which also closes the
        /// application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    /// <summary>The display: its modes and current mode are set by the host.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions = new Resolution[0];
        public static Resolution currentResolution;
        public static bool fullScreen;

        /// <summary>
        /// The change takes effect at once here, while Unity switches resolution only when the
        /// current frame has finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution.width = width;
            currentResolution.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing;
        public bool paused { get; private set; }
        public bool mute;
        public float pitch = 1, volume = 1;
        /// <summary>The last clip PlayOneShot played, for the host to show.</summary>
        public AudioClip lastOneShot;

        public bool isPlaying => playing && !paused;
        public void Play() { playing = true; paused = false; }
        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class DefaultExecutionOrder : Attribute
    {
        public int order;
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer made with its exposed parameter names, each at 0 dB.</summary>
    public class AudioMixer : Object
    {
        Dictionary<string, float> exposed;
        public AudioMixer(params string[] names) { exposed = names.ToDictionary(n => n, n => 0f); }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene names in build order, set by the host.</summary>
        public static string[] buildOrder = new string[0];
        /// <summary>The host builds the scene's objects here; they wake once it returns.</summary>
        public static event Action<Scene> sceneLoaded;
        internal static int? pending;
        static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) => LoadScene(Array.IndexOf(buildOrder, name));

        /// <summary>
        /// Outside a frame the scene loads at once; inside one it is only recorded, and Host.Frame
        /// loads it once the frame ends. Unity always loads it in the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= buildOrder.Length) throw new ArgumentException("Scene " + index + " is not in the build");
            pending = index;
            if (Host.inFrame) return;
            pending = null;
            foreach (var o in Host.objects.ToArray()) Object.Destroy(o);
            Host.routines.Clear();
            active = new Scene { name = buildOrder[index], buildIndex = index };
            Host.loading = true;
            try { sceneLoaded?.Invoke(active); }
            finally { Host.loading = false; }
            foreach (var b in Host.Behaviours()) b.Sync();
        }
    }
}
