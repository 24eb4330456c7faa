// Stand-in for the Unity engine's player loop: the engine calls of Awake, OnEnable, Start, Update,
// OnDisable and OnDestroy by name, coroutines, Invoke and scene loading. `Engine` itself is not Unity's:
// the host (example/ and tests) runs frames at a fixed step, presses keys and maps scene names to builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame advances the clock by Step and then, in order, starts newly live behaviours (a
    /// Start that returns an IEnumerator becomes a coroutine), calls Update, resumes each coroutine
    /// whose wait is over, runs due Invoke calls, clears released keys and loads a requested scene;
    /// Run(1) at the 0.02 step gives 50 frames. Message methods are found by name through
    /// reflection, walking base types, and cached, and an exception inside one is logged while the
    /// frame goes on. Objects built while a scene loads are woken only after the builder returns,
    /// so Awake and OnEnable see the whole scene.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;

        internal bool Ready()
        {
            if (wait is WWW www) return www.Wait();
            return wait is WaitForSeconds ? Engine.now >= until : Engine.frame > frame;
        }
    }

    public static class Engine
    {
        public static float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene;
        public static bool QuitRequested;
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static double now;
        internal static int frame;
        internal static string pendingScene;
        static List<Component> loading;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public static void Frame()
        {
            frame++;
            now += Step;
            foreach (Behaviour b in Live())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    MethodInfo start = Find(b.GetType(), "Start");
                    if (start != null && Run(b, start, null) is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
                }
            foreach (Behaviour b in Live())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.Ready()) Resume(c);
            foreach (var call in invokes.Where(i => i.Item3 <= now).ToArray())
            {
                invokes.Remove(call);
                if (call.Item1) Call(call.Item1, call.Item2);
            }
            keysUp.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - Step / 2; t += Step) Frame();
        }

        public static void Press(KeyCode key)
        {
            keysUp.Add(key);
            Frame();
        }

        // Destroys all objects but those kept by DontDestroyOnLoad, builds the scene, then wakes what it made.
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.keep).ToArray()) Destroy(g);
            Scene = scene;
            loading = new List<Component>();
            Scenes[scene]();
            List<Component> made = loading;
            loading = null;
            foreach (Component c in made) Added(c);
        }

        // Destroys every object, kept ones too, and starts the clock again.
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => !g.transform.parent).ToArray()) Destroy(g);
            coroutines.Clear();
            invokes.Clear();
            keysUp.Clear();
            pendingScene = null;
            now = frame = 0;
            QuitRequested = false;
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<Behaviour>().ToArray());
        }

        internal static T Added<T>(T c) where T : Component
        {
            if (loading != null) loading.Add(c);
            else if (c is Behaviour b && !c.destroyed && c.gameObject.activeInHierarchy) Wake(b);
            return c;
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void HierarchyChanged(GameObject g, bool nowActive)
        {
            if (loading != null) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                if (nowActive) Wake(b);
                else Sleep(b);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.active) HierarchyChanged(child.gameObject, nowActive);
        }

        static void Sleep(Behaviour b)
        {
            coroutines.RemoveAll(c => c.owner == b);
            if (b.awoken && b.enabled) Call(b, "OnDisable");
        }

        static void Destroy(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
            bool wasActive = g.activeInHierarchy;
            foreach (Component c in g.components)
            {
                if (c is Behaviour b)
                {
                    if (wasActive) Sleep(b);
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, method = method };
            c.routines.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, as in Unity.
        static void Resume(Coroutine c)
        {
            while (c.routines.Count > 0)
            {
                IEnumerator top = c.routines.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!more)
                {
                    c.routines.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.routines.Push(nested);
                    continue;
                }
                c.wait = top.Current;
                c.frame = frame;
                if (c.wait is WaitForSeconds w) c.until = now + w.seconds;
                return;
            }
            coroutines.Remove(c);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            return m;
        }

        // Calls a message method by name, as the engine does; returns whether there was one.
        internal static bool Call(Component target, string name, object value = null, bool withValue = false)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null || (m.GetParameters().Length == 1 && !withValue)) return false;
            Run(target, m, value);
            return true;
        }

        static object Run(Component target, MethodInfo m, object value)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }
}
