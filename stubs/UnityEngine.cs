// Stand-in for the Unity engine, a host program that is not rebuilt here. It holds only the members
// that the scripts, ControlCam, the example and the tests call, and Engine, which runs one frame of
// the engine's loop a call. No renderer and no navmesh: an agent walks straight to its destination,
// colliders are spheres, positions are world positions whatever the parent, Translate moves along
// the world axes and a body has a mass of 1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        /// <summary>Turns about y toward forward, then about x, with y kept up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float a = MathF.Atan2(forward.x, forward.z) / 2, b = -MathF.Asin(forward.y / forward.magnitude) / 2;
            return new Quaternion { x = MathF.Cos(a) * MathF.Sin(b), y = MathF.Sin(a) * MathF.Cos(b), z = -MathF.Sin(a) * MathF.Sin(b), w = MathF.Cos(a) * MathF.Cos(b) };
        }
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();
        public static void InitState(int seed) => rnd = new System.Random(seed);
        public static int Range(int min, int max) => rnd.Next(min, max);
        /// <summary>
        /// The max is never returned here, whereas Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rnd.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class RenderSettings
    {
        public static float fogStartDistance, fogEndDistance;
    }

    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        /// <summary>Copies the object, its components and its children into the scene.</summary>
        public static GameObject Instantiate(GameObject original) => original.Clone(original.name + "(Clone)");
        public static T FindObjectOfType<T>() where T : Component => Engine.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// SetActive here only sets the flag; Unity also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        internal GameObject Clone(string cloneName)
        {
            var copy = new GameObject(cloneName) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (var component in components.Skip(1)) copy.Attach(component.Copy());
            foreach (var child in transform.children) child.gameObject.Clone(child.name).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
        /// <summary>This object's first, then its descendants', depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component => transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
        internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
    }

    /// <summary>isVisible is set from outside, since no renderer runs here.</summary>
    public class Renderer : Component { public bool isVisible; }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// The mode is ignored and no gravity acts on any body here, unlike a Unity Rigidbody,
        /// which falls under gravity by default.
        /// </summary>
        public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component { public float radius = 0.5f; }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>Colliders that the segment enters, leaving out one its origin lies inside.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var d = direction * (1 / direction.magnitude);
            return Engine.Components().OfType<Collider>().Where(c =>
            {
                var o = c.transform.position - origin;
                float along = o.x * d.x + o.y * d.y + o.z * d.z, r2 = c.radius * c.radius, off2 = o.sqrMagnitude - along * along;
                float entry = along - MathF.Sqrt(r2 - off2);
                return o.sqrMagnitude > r2 && off2 <= r2 && entry >= 0 && entry <= maxDistance;
            }).Select(c => new RaycastHit { collider = c }).ToArray();
        }
    }

    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public Vector3 destination;
        internal bool stopped;
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
    }

    /// <summary>The engine's loop over the scene that new GameObjects join.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Component> Components() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        /// <summary>Empties the scene and sets Time back to before the first frame.</summary>
        public static void Clear()
        {
            objects.Clear(); awoken.Clear(); started.Clear(); touching.Clear();
            Time.frameCount = 0;
            Time.timeScale = 1;
        }

        /// <summary>Runs one frame: Awake and Start once, trigger entries, Update, then movement over 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // One list for both, so a behaviour made in Awake gets its own Awake before its Start next frame.
            var behaviours = Components().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours) if (awoken.Add(b)) Call(b, "Awake");
            foreach (var b in behaviours) if (started.Add(b)) Call(b, "Start");
            var colliders = Components().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Here any two overlapping colliders raise OnTriggerEnter; Unity needs one of them
            // marked as a trigger and a Rigidbody on one side.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) Call(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>()) Call(m, "OnTriggerEnter", a);
                }
            touching = now;
            foreach (var b in Components().OfType<MonoBehaviour>().Where(started.Contains)) Call(b, "Update");
            if (Time.timeScale <= 0) return;
            var moving = Components();
            foreach (var agent in moving.OfType<NavMeshAgent>().Where(a => !a.stopped))
            {
                var way = agent.destination - agent.transform.position;
                float step = agent.speed / 60;
                // Agents move at full speed from their first frame; Unity's agents accelerate and
                // turn.
                agent.transform.position = way.magnitude <= step ? agent.destination : agent.transform.position + way * (step / way.magnitude);
            }
            foreach (var body in moving.OfType<Rigidbody>().Where(r => !r.isKinematic)) body.transform.position += body.velocity * (1 / 60f);
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }
}

namespace UnityEngine.UI
{
    /// <summary>Only the fill of a filled image, kept between 0 and 1.</summary>
    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}
