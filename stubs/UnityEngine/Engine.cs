// Stands in for the Unity engine: the frame loop, scene loading and the hooks that the host calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public long due, repeat, order;
        }

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<Call> calls = new();
        internal static readonly Dictionary<string, Action> scenes = new();
        internal static string scene, next;
        internal static long order;

        /// <summary>Milliseconds since the reset.</summary>
        public static long time { get; private set; }
        public static bool quit { get; internal set; }
        public static string activeScene => scene;

        internal static long Ms(float seconds) => (long)Math.Round(seconds * 1000.0);

        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); calls.Clear(); scenes.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear();
            (scene, next, time, order, quit) = (null, null, 0, 0, false);
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object that DontDestroyOnLoad does not keep, builds the named scene and starts it.</summary>
        public static void Load(string name)
        {
            foreach (var g in objects.Where(g => !g.kept).ToList()) Kill(g);
            scene = name;
            scenes[name]();
            StartNew();
        }

        /// <summary>Keeps an object out of the running scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            return g;
        }

        public static IEnumerable<GameObject> Live() => objects.ToList();

        internal static IEnumerable<BoxCollider2D> Colliders() =>
            Live().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled);

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.up.Add(key);
        }

        /// <summary>A tenth of a second: Update, the calls that are due, the triggers, then the Awake and
        /// Start of what they made, the destroys and the scene load.</summary>
        public static void Frame()
        {
            time += 100;
            foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "Update");
            for (Call call; (call = calls.Where(c => c.due <= time).MinBy(c => (c.due, c.order))) != null;)
            {
                if (call.repeat > 0) call.due += call.repeat; else calls.Remove(call);
                if (call.target) Send(call.target, call.method); else calls.Remove(call);
            }
            Triggers();
            StartNew();
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            Input.down.Clear();
            Input.up.Clear();
            if (next != null)
            {
                var name = next;
                next = null;
                Load(name);
            }
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // All the Awakes of the new behaviours before any of their Starts.
        static void StartNew()
        {
            var fresh = Behaviours().Where(b => !b.started).ToList();
            foreach (var b in fresh.Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
        }

        // OnTriggerEnter2D for each collider that has begun to overlap another enabled collider.
        static void Triggers()
        {
            var colliders = Colliders().ToList();
            foreach (var c in colliders)
            {
                var before = c.touching;
                c.touching = colliders.Where(o => o.gameObject != c.gameObject && c.Overlaps(o)).ToList();
                foreach (var other in c.touching.Except(before))
                    foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnTriggerEnter2D", other);
            }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        // An exception thrown by a script is printed and the frame goes on.
        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{method}: {e.InnerException.Message}");
            }
        }
    }
}
