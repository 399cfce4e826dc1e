// Stand-in for the Unity engine's player loop and scene manager: the scenes the host registers in
// build order, scene loads that take effect at the next frame, and the frame that runs Awake,
// Start, Update, coroutines, Invokes and delayed Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int? pending;
        public static bool quit;
        internal static int active;

        internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();
        // Invokes and delayed Destroys, each due at a time of the scaled clock.
        internal static readonly List<(float at, Action call)> later = new List<(float, Action)>();

        public static void Frame(float seconds = 1f / 60f)
        {
            if (pending is int scene)
            {
                pending = null;
                foreach (var g in objects.ToArray())
                {
                    Remove(g);
                }
                routines.Clear();
                later.Clear();
                active = scene;
                scenes[scene].build();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Behaviours().Where(b => b.awoken && b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled))
            {
                Send(b, "Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (r.owner == null || !(r.body.Current is WaitForSeconds wait && wait.keepWaiting) && !r.body.MoveNext())
                {
                    routines.Remove(r);
                }
            }
            foreach (var l in later.Where(l => l.at <= Time.time).ToArray())
            {
                later.Remove(l);
                l.call();
            }
            keys.Clear();
        }

        // Checked as each one is reached, so an object hidden or destroyed earlier in the frame is passed over.
        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => !b.destroyed && b.gameObject.activeInHierarchy);

        // Finds a message as the engine does: public or private, on the class or a base class.
        internal static void Send(MonoBehaviour target, string message)
        {
            MethodInfo method = null;
            for (var t = target.GetType(); method == null && t != null; t = t.BaseType)
            {
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            method?.Invoke(target, null);
        }

        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                }
                foreach (var child in g.transform.children)
                {
                    Remove(child.gameObject);
                }
            }
        }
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
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.active].name, buildIndex = Engine.active };
    }
}
