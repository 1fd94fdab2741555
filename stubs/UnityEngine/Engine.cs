// Stands in for the Unity engine: the frame loop, coroutines, time, scenes and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The engine's part: the host registers scenes and runs one frame a call.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static int pendingLevel = -1;

        internal static int frame;
        internal static double time, realtime;
        internal static int loadedLevel;
        internal static string sceneName = "";

        public static void AddScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Clears everything, kept objects too, and builds that scene: a fresh start.</summary>
        public static void Start(int index)
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            destroyQueue.Clear();
            routines.Clear();
            Physics2D.Reset();
            Input.Set(new string[0], 0, null, null);
            // A fixed seed gives the same numbers on every run, unlike Unity, which seeds
            // differently each run.
            Random.generator = new System.Random(1);
            time = realtime = 0;
            frame = 0;
            Time.timeScale = 1;
            pendingLevel = -1;
            Build(index);
        }

        static void Build(int index)
        {
            loadedLevel = index;
            sceneName = scenes[index].Key;
            scenes[index].Value();
        }

        internal static void LoadLevel(int index) { pendingLevel = index; }

        /// <summary>One frame, one fixed step long.</summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            realtime += Time.unscaledDeltaTime;
            StartAll();
            // FixedUpdate runs exactly once a frame here, while Unity runs it as many times as
            // fixed steps fit in the elapsed time, none included.
            Send("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            Send("Update");
            // A yielded value other than WaitForSeconds or WaitForEndOfFrame, a Coroutine
            // included, resumes next frame here, while Unity waits for a yielded Coroutine to
            // finish.
            foreach (Coroutine routine in routines.ToArray())
                if (routine.frame < frame && !(routine.wait is WaitForEndOfFrame) && (!(routine.wait is WaitForSeconds) || time >= routine.resumeAt - 1e-6))
                    Resume(routine);
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is Animator && go.activeInHierarchy) ((Animator)c).Advance();
            Send("LateUpdate");
            // OnGUI runs once a frame here; Unity calls it several times a frame, once for each
            // GUI event.
            Send("OnGUI");
            foreach (Coroutine routine in routines.ToArray())
                if (routine.wait is WaitForEndOfFrame) Resume(routine);
            foreach (GameObject go in destroyQueue.ToArray()) Remove(go);
            destroyQueue.Clear();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject go in objects.ToArray())
                    if (!Root(go).kept) Remove(go);
                Build(level);
            }
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        var b = c as MonoBehaviour;
                        if (b != null && b.enabled && !b.destroyed && go.activeInHierarchy) yield return b;
                    }
        }

        static void StartAll()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Running())
                    if (!b.started) { any = true; Begin(b); }
            }
        }

        static void Begin(MonoBehaviour b)
        {
            b.started = true;
            Invoke(b, "Start", null);
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started) Begin(b);
                Invoke(b, message, null);
            }
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour) Invoke(c, "Awake", null);
        }

        /// <summary>Sends a message to every running behaviour on that object.</summary>
        internal static void SendTo(GameObject go, string message, object argument)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.enabled) Invoke(b, message, argument);
            }
        }

        /// <summary>Finds the message method by name, public or not, as the engine does.</summary>
        static void Invoke(Component target, string message, object argument)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1)) { method = m; break; }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // The exception ends the whole step here, while Unity logs it and goes on with the
                // other behaviours.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components)
                if (c.awoken && c is MonoBehaviour) Invoke(c, "OnDestroy", null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.Adopt(null);
            objects.Remove(go);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Coroutine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
            return routine;
        }

        static void Resume(Coroutine routine)
        {
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            if (routine.wait is WaitForSeconds) routine.resumeAt = time + ((WaitForSeconds)routine.wait).seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal object wait;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float unscaledDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// deltaTime is always 0.02 times timeScale here, unlike Unity, where it follows the real
        /// length of each frame.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
