// Stand-in for the Unity engine (UnityEngine.dll), which no registry serves: a plain scene of
// GameObjects and components with only the members that src/ calls. No rendering, no physics
// engine and no rotation maths; Host runs the scripts as a Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object FindObjectOfType(Type type)
        {
            return Host.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) { Host.toDestroy.Add(obj); }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.Scene.Add(this);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Deactivating sends no OnDisable, and activating wakes only this object's own scripts,
        /// not those of its children; Unity does both.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy)
            {
                foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Activate();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null && activeInHierarchy) b.Activate();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here, while Unity throws for a tag that is not
            // defined in the project.
            return Host.Scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // This object and its active children, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (var child in Host.Scene.Where(g => g.transform.parent == transform && g.activeInHierarchy))
            {
                found.AddRange(child.transform.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        // Calls the named method, public or not, on every script of this GameObject.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                var m = Host.Message(b.GetType(), methodName);
                if (m == null) continue;
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                received = true;
            }
            if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        // Directions only: no rotation is kept beyond them.
        public Vector3 right = Vector3.right;
        public Vector3 forward = Vector3.forward;

        public Vector3 position
        {
            // Adds up the parents' local positions only; Unity also applies each parent's rotation
            // and scale, so localScale has no effect on positions here.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void LookAt(Vector3 worldPosition) { forward = (worldPosition - position).normalized; }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                // Turning a script off sends no OnDisable here, unlike Unity.
                bool wasEnabled = _enabled;
                _enabled = value;
                var b = this as MonoBehaviour;
                if (value && !wasEnabled && b != null && gameObject.activeInHierarchy) b.Activate();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        internal bool Runs { get { return Application.isPlaying || GetType().IsDefined(typeof(ExecuteInEditMode), false); } }

        // Awake the first time, then OnEnable whenever the script becomes enabled and active.
        internal void Activate()
        {
            if (!Runs) return;
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (enabled) Host.Send(this, "OnEnable");
        }

        // Runs the coroutine up to its first yield now, the rest after Update in later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// A fixed value here; Unity derives the aspect from the screen size and the camera's rect
        /// unless it is set.
        /// </summary>
        public float aspect = 16f / 9f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // Orthographic, looking down +z: (0,0) is the bottom left of the view, (1,1) the top right.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Material source)
        {
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get { return instance ?? (instance = new Material(sharedMaterial)); }
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public readonly List<Color> particles = new List<Color>();

        public int particleCount { get { return particles.Count; } }
        /// <summary>
        /// Emitted particles stay until Clear, while in Unity each one goes when its lifetime ends,
        /// so particleCount here only grows between clears.
        /// </summary>
        public void Emit(int count) { particles.AddRange(Enumerable.Repeat(startColor, count)); }
        public void Clear() { particles.Clear(); }
    }

    public class Collider2D : Behaviour { }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            // Tests only each collider's transform position against the circle; Unity tests the
            // collider's shape, so a collider that overlaps the circle while its centre lies
            // outside is found there but missed here.
            return Host.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && ((Vector2)c.transform.position - point).magnitude <= radius).ToArray();
        }
    }

    public class ScriptableObject : Object { }

    public class AnimationCurve { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    public static class Gizmos
    {
        public class Shape
        {
            public string kind;
            public Color color;
            public Vector3 from, to;
        }

        public static Color color = Color.white;
        public static readonly List<Shape> drawn = new List<Shape>();

        public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add(new Shape { kind = "Line", color = color, from = from, to = to }); }
        /// <summary>
        /// The radius is not recorded here, while Unity draws the sphere at that size;
        /// DrawWireSphere does the same.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { drawn.Add(new Shape { kind = "Sphere", color = color, from = center }); }
        public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add(new Shape { kind = "WireSphere", color = color, from = center }); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static bool isPlaying = true;

        public static void Quit() { Host.quitRequested = true; }
    }

    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly float waitUntil;

        public WaitForSecondsRealtime(float time) { waitUntil = Time.realtimeSinceStartup + time; }

        public object Current { get { return null; } }
        public bool MoveNext() { return Time.realtimeSinceStartup < waitUntil; }
        public void Reset() { }
    }

    /// <summary>
    /// The host's part, what a Unity player does: holds the scene and runs its scripts frame by
    /// frame. Not part of Unity's API.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static bool quitRequested;
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTimeLeft;

        // A Unity message: the named instance method, public or not, of the script's class or its bases.
        internal static MethodInfo Message(Type type, string name)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, name), out m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return messages[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour b, string name)
        {
            var m = Message(b.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(b, null);
        }

        static List<MonoBehaviour> Running()
        {
            return Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !b.destroyed && b.Runs).ToList();
        }

        static void SendAll(string name)
        {
            foreach (var b in Running())
            {
                // A script that an earlier one switched off in this pass is skipped.
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, name);
            }
        }

        /// <summary>
        /// Runs one frame of the given length in real seconds: Start for new scripts, FixedUpdate in
        /// fixed steps of scaled time, Update, coroutines, LateUpdate, then the frame's Destroy calls.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.realtimeSinceStartup += seconds;
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }

            fixedTimeLeft += seconds * Time.timeScale;
            Time.deltaTime = Time.fixedDeltaTime;
            // Runs every fixed step that is owed; Unity caps a frame's time at
            // Time.maximumDeltaTime, so a very long frame runs fewer steps there.
            for (; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime)
            {
                SendAll("FixedUpdate");
            }

            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            SendAll("Update");
            foreach (var b in Running())
            {
                // A coroutine waits while what it yielded still has steps to take.
                foreach (var routine in b.coroutines.ToList())
                {
                    var waiting = routine.Current as IEnumerator;
                    if ((waiting == null || !waiting.MoveNext()) && !routine.MoveNext()) b.coroutines.Remove(routine);
                }
            }
            SendAll("LateUpdate");

            foreach (var obj in toDestroy.ToList())
            {
                obj.destroyed = true;
                if (obj is Component c) c.gameObject.components.Remove(c);
                // No OnDestroy is sent, and the children of a destroyed GameObject stay in the
                // scene; Unity sends OnDestroy and destroys the children with their parent.
                if (obj is GameObject g)
                {
                    Scene.Remove(g);
                    g.components.ForEach(x => x.destroyed = true);
                }
            }
            toDestroy.Clear();
        }

        /// <summary>Sets a field as a scene's inspector does, private [SerializeField] ones too.</summary>
        public static void SetField(Object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>Calls OnDrawGizmos on every script, as the editor does to draw its scene view.</summary>
        public static void DrawGizmos()
        {
            Gizmos.drawn.Clear();
            foreach (var g in Scene.ToList())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>()) Send(b, "OnDrawGizmos");
            }
        }

        /// <summary>Unloads the scene and sets the clock back, as loading a new level does.</summary>
        public static void Reset()
        {
            Scene.ForEach(g => { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); });
            Scene.Clear();
            toDestroy.Clear();
            Time.timeScale = 1f;
            Time.time = Time.timeSinceLevelLoad = fixedTimeLeft = 0f;
            Application.isPlaying = true;
            quitRequested = false;
        }
    }
}
