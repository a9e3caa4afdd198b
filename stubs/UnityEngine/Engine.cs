// Stand-in of Unity's runtime, for running the game's scripts here without Unity: the object model
// (Object, GameObject, Component, MonoBehaviour, Transform) and, in Engine, the host's side that
// Unity's player does: scenes, frames, script messages, coroutines, physics contacts, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661 // == compares as Unity does; Equals stays by reference
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Engine.time + t));
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).persistent = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, persistent, prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        /// <summary>
        /// Only flips the flag here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.active && g.tag == tag);

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!prefab) Engine.Awake(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume((this, routine, 0));
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
        public void Rotate(float x, float y, float z) =>
            rotation = rotation * Quaternion.AngleAxis(y, Vector3.up) * Quaternion.AngleAxis(x, Vector3.right) * Quaternion.AngleAxis(z, Vector3.forward);
    }

    /// <summary>The host's side: registers scenes, loads them and runs frames of frameTime seconds.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static bool quit;
        public static string scene = "";
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(ColliderBase, ColliderBase)> touching = new HashSet<(ColliderBase, ColliderBase)>();
        static List<Component> deferred;
        static string nextScene;

        public static IEnumerable<GameObject> Objects => objects.Where(g => g.active);
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>A GameObject outside the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name) { prefab = true };
            objects.Remove(g);
            return g;
        }

        /// <summary>Ends every object, persistent ones too, and sets the clock and Random back.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            nextScene = null;
            time = 0;
            quit = false;
            Input.held = new HashSet<KeyCode>();
            Random.generator = new System.Random(1);
        }

        internal static void Request(string name)
        {
            if (scenes.ContainsKey(name)) nextScene = name;
            else Debug.LogError("Scene '" + name + "' is not in the build: not loaded");
        }

        /// <summary>Ends the objects not kept by DontDestroyOnLoad, then builds the scene and wakes its scripts.</summary>
        public static void Load(string name)
        {
            foreach (var g in objects.Where(g => !g.persistent).ToList()) Kill(g);
            scene = name;
            Defer(scenes[name]);
        }

        /// <summary>One frame with these keys held: Start, FixedUpdate, contacts, Update, coroutines, then Destroy and LoadScene.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            time += 0.02; // counted in double, so that waits over long runs stay exact
            foreach (var b in Live<MonoBehaviour>().ToList())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, with deltaTime and fixedDeltaTime both
            // 0.02; Unity runs it at its own fixed step, zero or more times a frame, and frame
            // times vary.
            foreach (var b in Live<MonoBehaviour>().ToList()) Call(b, "FixedUpdate");
            Contacts();
            foreach (var b in Live<MonoBehaviour>().ToList()) Call(b, "Update");
            // A routine started in this frame's Start or Update that yields null moves on again in
            // this same step, unlike Unity, which resumes it the next frame.
            foreach (var r in routines.Where(r => r.at <= time + 1e-6).ToList()) Resume(r);
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (nextScene != null)
            {
                string next = nextScene;
                nextScene = null;
                Load(next);
            }
        }

        internal static IEnumerable<T> Live<T>() => Objects.SelectMany(g => g.components).OfType<T>();

        internal static void Resume((MonoBehaviour owner, IEnumerator routine, double at) r)
        {
            routines.Remove(r);
            if (r.owner.destroyed || !r.routine.MoveNext()) return;
            routines.Add((r.owner, r.routine, time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Awake(Component c)
        {
            if (deferred != null) deferred.Add(c);
            else if (c is MonoBehaviour b) Call(b, "Awake");
        }

        // Builds objects first, then wakes their scripts, so Awake sees the fields the builder set.
        static void Defer(Action build)
        {
            var outer = deferred;
            deferred = new List<Component>();
            build();
            var built = deferred;
            deferred = outer;
            foreach (var c in built) Awake(c);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = null;
            Defer(() =>
            {
                copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
                copy.transform.position = position;
                copy.transform.rotation = rotation;
                // Components are copied shallowly with MemberwiseClone, so reference fields still
                // point at the original's objects; Unity's Instantiate copies serialized data and
                // points references to the original's own parts at the copy.
                foreach (var c in original.components) copy.Attach(c.Copy());
            });
            return copy;
        }

        static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
        }

        /// <summary>Sends a script message by name, private methods included; an exception is logged, as Unity does.</summary>
        static void Call(MonoBehaviour b, string message, object arg = null)
        {
            if (b.destroyed || !b.gameObject.active) return;
            if (!methods.TryGetValue((b.GetType(), message), out var m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        // Circles in 2D and spheres in 3D: a pair that starts, stays or stops overlapping gets its messages.
        static void Contacts()
        {
            var cs = Live<ColliderBase>().ToList();
            var now = new HashSet<(ColliderBase, ColliderBase)>();
            // Any overlapping pair on two objects gets messages here, with no Rigidbody needed,
            // and solid pairs are never pushed apart; in Unity at least one of a pair needs a
            // Rigidbody for any contact message.
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if (cs[i].GetType() == cs[j].GetType() && cs[i].gameObject != cs[j].gameObject && cs[i].Overlaps(cs[j]))
                        now.Add((cs[i], cs[j]));
            foreach (var p in now)
                if (!touching.Contains(p)) Contact(p, "Enter");
                else Contact(p, "Stay");
            foreach (var p in touching.Where(p => !now.Contains(p))) Contact(p, "Exit");
            touching = now;
        }

        static void Contact((ColliderBase a, ColliderBase b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            string dim = p.a is Collider2D ? "2D" : "";
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + dim;
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(b, message, trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
    }
}
