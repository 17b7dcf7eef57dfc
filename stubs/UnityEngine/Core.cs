// A stand-in for the Unity engine, written from the calls of the scripts in src/: objects, components,
// the frame loop with its messages, a plain physics step and scene loading. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        internal virtual bool Alive => !dead;
        public virtual string name { get; set; }
        public static void Destroy(Object o) => Engine.Destroy(o);
        /// <summary>
        /// Here a component argument throws InvalidCastException; Unity instead keeps the
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
        public override string ToString() => name;

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool x = a is null || !a.Alive, y = b is null || !b.Alive;
            return x || y ? x && y : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        /// <summary>
        /// No OnEnable or OnDisable is sent, and a behaviour added while its object was inactive
        /// never gets Awake. Unity sends Awake on first activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeSelf) Engine.Call(b, "Awake");
            return c;
        }
        public static GameObject Find(string name) => Engine.objects.Find(g => g.activeSelf && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => gameObject.Alive;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    // Rotation is about z alone, in degrees; children keep their own place when the parent moves.
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        float angle;
        public Vector3 position { get; set; }
        public Quaternion rotation { get => Quaternion.AngleAxis(angle, Vector3.forward); set => angle = Wrap(value.z); }
        public Vector3 eulerAngles => new Vector3(0, 0, angle);
        /// <summary>
        /// There is no getter, and setting a new parent leaves the child listed under the old one,
        /// unlike Unity.
        /// </summary>
        public Transform parent { set => value.children.Add(this); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 euler) => angle = Wrap(angle + euler.z);
        public void Translate(Vector3 v)
        {
            var d = TransformDirection(v);
            position = new Vector3(position.x + d.x, position.y + d.y, position.z + d.z);
        }
        public Vector3 TransformDirection(Vector3 v)
        {
            double r = angle * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
        static float Wrap(float a)
        {
            a = (a % 360 + 360) % 360;
            return a >= 360 ? 0 : a;
        }
    }

    /// <summary>
    /// The host's side of the stand-in: scenes by name, one frame at a time, the live objects.
    /// </summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Behaviour, Behaviour)> touching = new HashSet<(Behaviour, Behaviour)>();
        static string pending;
        static bool busy;
        internal static string active;

        public static bool QuitCalled { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects.ToArray();
        public static void Register(string scene, Action layout) => scenes[scene] = layout;

        /// <summary>
        /// Start where due, FixedUpdate, the physics step, Update; then destroys and a load take effect.
        /// </summary>
        public static void Frame(Dictionary<string, float> axes = null, params string[] buttons)
        {
            Input.axes = axes ?? new Dictionary<string, float>();
            Input.buttons = buttons;
            busy = true;
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.enabled && b.gameObject.activeSelf)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
            // times.
            Send("FixedUpdate");
            Step();
            Send("Update");
            busy = false;
            Settle();
        }

        // Outside a frame, as when the host loads a scene, these take effect at once.
        internal static void Destroy(Object o)
        {
            // Destroying a component does nothing here, while Unity removes the component.
            if (o is GameObject g) doomed.Add(g);
            Settle();
        }
        internal static void Load(string scene)
        {
            // An unknown name throws from First. Outside a frame the scene changes at once, while
            // Unity loads it on the next frame.
            pending = scenes.Keys.First(k => string.Equals(k, scene, StringComparison.OrdinalIgnoreCase));
            Settle();
        }

        static void Settle()
        {
            if (busy) return;
            busy = true;
            while (doomed.Count > 0 || pending != null)
            {
                var gone = pending == null ? doomed.ToArray() : doomed.Union(objects.Where(g => !g.keep)).ToArray();
                doomed.Clear();
                foreach (var g in gone)
                {
                    g.dead = true;
                    objects.Remove(g);
                }
                if (pending == null) continue;
                active = pending;
                pending = null;
                Console.WriteLine("scene: " + active);
                scenes[active]();
            }
            busy = false;
        }

        static IEnumerable<T> Live<T>() =>
            objects.Where(g => g.activeSelf).ToArray().SelectMany(g => g.components.OfType<T>().ToArray());

        static void Send(string message)
        {
            foreach (var b in Live<MonoBehaviour>()) Call(b, message);
        }
        static void Send(GameObject g, string message, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Call(b, message, arg);
        }

        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            // Disabled behaviours get no trigger or collision messages here, while Unity still
            // sends those to disabled scripts.
            if (!b.enabled || !b.gameObject.activeSelf) return;
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{b.name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        static (bool trigger, float radius) Shape(Behaviour c) =>
            c is Collider k ? (k.isTrigger, k.radius) : (((Collider2D)c).isTrigger, ((Collider2D)c).radius);

        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var r in Live<Rigidbody2D>())
            {
                float slow = Math.Max(0, 1 - r.drag * dt);
                r.velocity = new Vector2((r.velocity.x + r.force.x / r.mass * dt) * slow, (r.velocity.y + r.force.y / r.mass * dt) * slow);
                r.force = new Vector2(0, 0);
                var p = r.transform.position;
                r.transform.position = new Vector3(p.x + r.velocity.x * dt, p.y + r.velocity.y * dt, p.z);
            }
            var all = Live<Behaviour>().Where(c => c.enabled && (c is Collider || c is Collider2D)).ToArray();
            var now = new HashSet<(Behaviour, Behaviour)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Behaviour a = all[i], b = all[j];
                    bool flat = a is Collider2D;
                    if (flat != b is Collider2D) continue;
                    var (ta, ra) = Shape(a);
                    var (tb, rb) = Shape(b);
                    Vector3 p = a.transform.position, q = b.transform.position;
                    float dx = p.x - q.x, dy = p.y - q.y, dz = flat ? 0 : p.z - q.z;
                    if (dx * dx + dy * dy + dz * dz >= (ra + rb) * (ra + rb)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only enter messages exist here, with no Stay or Exit. Solid 3D pairs send
                    // nothing, unlike Unity's OnCollisionEnter.
                    if (ta || tb)
                    {
                        string m = flat ? "OnTriggerEnter2D" : "OnTriggerEnter";
                        Send(a.gameObject, m, b);
                        Send(b.gameObject, m, a);
                    }
                    else if (flat)
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            touching = now;
        }
    }
}
