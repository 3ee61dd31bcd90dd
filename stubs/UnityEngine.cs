// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: a plain runtime that
// runs the game's scripts the way the engine does (objects, components, messages, frames, coroutines,
// triggers, scenes, PlayerPrefs), with only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the whole hierarchy with its components; fields that point inside the original
        /// point at the matching part of the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            if (copy.activeSelf) Engine.Activated(copy, true);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, self = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (var component in original.components.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(component.GetType());
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (!(value is Object[] array)) return value;
            var copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
            return copy;
        }

        /// <summary>Takes the object away at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.Activated(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Nothing is sent here; Unity sends Awake and OnEnable at once when a component is added
        /// to an active object, while here it gets only Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Matches the exact name only; Unity's Find also takes a path through parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Timer { owner = this, routine = routine });
        public void Invoke(string methodName, float time) => Engine.timers.Add(new Timer { owner = this, method = methodName, at = Engine.time + time });
    }

    class Timer
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal float at;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    /// <summary>The host's loop: frames of a fixed 0.02 s, messages by name, timers, triggers and scene switches.</summary>
    public static class Engine
    {
        public const float frame = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static float time;
        internal static string next;
        internal static AsyncOperation loading;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;

        /// <summary>Runs the frames for the given number of seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frame); n > 0; n--) Frame();
        }

        static IEnumerable<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
        static IEnumerable<MonoBehaviour> Behaviours() => Active<MonoBehaviour>().Where(b => b.enabled);

        static void Frame()
        {
            time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().ToList())
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");

            foreach (var timer in timers.Where(t => t.at <= time).ToList())
            {
                if (!timers.Remove(timer)) continue;
                if (timer.method != null) Send(timer.owner, timer.method);
                else Step(timer);
            }

            if (Time.timeScale > 0) Physics();

            foreach (var g in doomed.ToList()) Remove(g);
            doomed.Clear();
            Input.down.Clear();
            if (loading != null && loading.allowSceneActivation) next = loading.scene;
            if (next != null) Load();
        }

        static void Physics()
        {
            // Moves by velocity alone: useGravity is ignored and bodies don't push each other,
            // unlike Unity.
            foreach (var body in Active<Rigidbody>().ToList()) body.transform.position += body.velocity * Time.deltaTime;
            var colliders = Active<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Every enabled collider acts as a trigger sphere, without the Rigidbody or
                    // isTrigger Unity needs, and colliders under one root never touch.
                    if (a.transform.root != b.transform.root && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            var entered = now.Except(touching).ToList();
            var left = touching.Except(now).Where(p => Live(p.Item1) && Live(p.Item2)).ToList();
            touching = now;
            foreach (var pair in entered) Trigger(pair, "OnTriggerEnter");
            foreach (var pair in left) Trigger(pair, "OnTriggerExit");
        }

        static bool Live(Collider c) => c.enabled && c.gameObject.activeInHierarchy && objects.Contains(c.gameObject);

        static void Trigger((Collider, Collider) pair, string message)
        {
            foreach (var b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, pair.Item2);
            foreach (var b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, pair.Item1);
        }

        internal static void Step(Timer timer)
        {
            if (!Advance(timer.routine)) return;
            // A yield of null, or of anything but WaitForSeconds, counts as no wait, so a
            // coroutine started in Start or Update that yields null resumes later in the same
            // frame, unlike Unity, which waits for the next frame.
            timer.at = time + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            timers.Add(timer);
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to what is removed, unlike Unity's Destroy.
        /// </summary>
        static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.SetParent(null);
            objects.Remove(g);
            timers.RemoveAll(t => t.owner.gameObject == g);
        }

        static void Load()
        {
            scene = next;
            next = null;
            loading = null;
            objects.Clear();
            timers.Clear();
            touching.Clear();
            building = true;
            scenes[scene]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Activated(g, true);
        }

        /// <summary>Awake and OnEnable when an object becomes active, OnDisable when it goes inactive;
        /// coroutines stop with their object.</summary>
        internal static void Activated(GameObject g, bool on)
        {
            if (building || !objects.Contains(g)) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (on && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && b.live != on && g.activeInHierarchy == on) { b.live = on; Send(b, on ? "OnEnable" : "OnDisable"); }
            }
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Activated(child.gameObject, on);
            if (!on) timers.RemoveAll(t => t.routine != null && !t.owner.gameObject.activeInHierarchy);
        }

        /// <summary>Calls a message by name, private methods too; like the engine, an exception in a script is
        /// printed and the frame goes on.</summary>
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        static bool Advance(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); return false; }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.frame * timeScale;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            float length = way.magnitude;
            return length <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / length);
        }

        /// <summary>Turned about the vertical axis; the angle in degrees, clockwise seen from above.</summary>
        internal Vector3 Turned(float degrees)
        {
            float r = degrees * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r);
            return new Vector3(x * cos + z * sin, y, z * cos - x * sin);
        }

        /// <summary>The turn about the vertical axis, in degrees, that faces this way.</summary>
        internal float Heading => MathF.Atan2(x, z) * 180 / MathF.PI;
    }

    /// <summary>Holds only the angles it was made from: turning about the vertical axis is all the game needs.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;

        internal Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition.Turned(parent.eulerAngles.y);
            set => localPosition = parent == null ? value : (value - parent.position).Turned(-parent.eulerAngles.y);
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation => new Quaternion { eulerAngles = eulerAngles };
        public Vector3 forward => new Vector3(0, 0, 1).Turned(eulerAngles.y);

        /// <summary>
        /// Turns about the vertical axis only; Unity's LookAt also tilts toward a target above or
        /// below.
        /// </summary>
        public void LookAt(Transform target) => eulerAngles = new Vector3(0, (target.position - position).Heading, 0);

        /// <summary>Keeps the local position and angles, so they now count from the new parent.</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position instead.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters;
        Dictionary<string, object> Parameters => parameters ??= new Dictionary<string, object>();

        public void SetTrigger(string name) => Parameters[name] = true;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public bool GetBool(string name) => Parameters.TryGetValue(name, out var value) && value is true;
        public void SetFloat(string name, float value) => Parameters[name] = value;
    }

    /// <summary>No sound device here: it keeps its volume and plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material[] materials;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public enum KeyCode { F, G }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>The key is down in the next frame only.</summary>
        public static void Press(KeyCode key) => down.Add(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Kept as key=value lines in a small text file; path says which.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static string read;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (read != path)
                {
                    read = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes the file on every SetInt; Unity keeps changes in memory until Save or quit.
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The start registers how each scene is built.</summary>
        public static void Register(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Switches at the end of the frame.</summary>
        public static void LoadScene(string name) => Engine.next = name;

        public static AsyncOperation LoadSceneAsync(string name) => Engine.loading = new AsyncOperation { scene = name };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
