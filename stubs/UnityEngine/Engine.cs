// Stand-in for the Unity engine: the frame loop, messages, timers, coroutines, box physics, scene
// swaps, and the engine's static services. The host drives it through Engine.Load, Frame and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float fixedStep = 0.02f;
        const float gravity = 9.81f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<Task> tasks = new List<Task>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now, unsimulated;
        static int frame;
        static bool building;

        /// <summary>
        /// An Invoke (method set) or a coroutine (routine set), waiting for its time, or for an
        /// AsyncOperation to be done.
        /// </summary>
        class Task
        {
            public MonoBehaviour owner;
            public string method;
            public float repeat;
            public IEnumerator routine;
            public AsyncOperation operation;
            public double due;
            public int frame;
        }

        /// <summary>
        /// Runs one frame of 1/60 s: Start, fixed steps with physics, Update, then invokes and
        /// coroutines, and last the end of frame. True when a scene was loaded at its end.
        /// </summary>
        public static bool Frame()
        {
            frame++;
            float delta = Time.timeScale / 60f;
            now += delta;
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.enabled && !behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (AsyncOperation operation in operations.ToList())
                operation.Advance();
            Time.deltaTime = fixedStep;
            for (unsimulated += delta; unsimulated >= fixedStep - 1e-6; unsimulated -= fixedStep)
            {
                Call("FixedUpdate");
                Step();
            }
            Time.deltaTime = delta;
            Call("Update");
            RunTasks();
            return EndOfFrame();
        }

        /// <summary>
        /// Sends OnApplicationQuit to every active behaviour.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Live())
                Send(behaviour, "OnApplicationQuit");
        }

        /// <summary>
        /// For the host: takes an object out of the scene so that it waits as a prefab.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Tree(child.gameObject)));
        }

        internal static List<GameObject> Objects()
        {
            return roots.ToList().SelectMany(Tree).ToList();
        }

        static List<MonoBehaviour> Live()
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeInHierarchy;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started && behaviour.enabled && Alive(behaviour))
                    Send(behaviour, message);
        }

        /// <summary>
        /// Calls the message by name, private methods too. An exception is logged and play goes on.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Awake for each behaviour under the object that is active and not yet awake. While a scene
        /// is being made it waits until the scene's fields are set.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (building)
                return;
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                Component clone = component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is Transform transform)
                Debug.LogError("Destroy refused: the Transform of '" + transform.gameObject.name + "' goes only with its GameObject");
            else if (obj)
                doomed.Add((obj, now + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (GameObject o in Tree(go))
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            tasks.Add(new Task { owner = owner, method = method, repeat = repeat, due = now + time, frame = frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            tasks.RemoveAll(t => t.owner == owner && t.method != null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Resume(new Task { owner = owner, routine = routine });
        }

        /// <summary>
        /// Runs the coroutine to its next yield, then waits for what it yielded: seconds of game
        /// time, an AsyncOperation, or else the next frame.
        /// </summary>
        static void Resume(Task task)
        {
            tasks.Remove(task);
            try
            {
                if (!task.routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            object wait = task.routine.Current;
            task.due = now + (wait is WaitForSeconds seconds ? seconds.seconds : 0f);
            task.operation = wait as AsyncOperation;
            task.frame = frame;
            tasks.Add(task);
        }

        static void RunTasks()
        {
            foreach (Task task in tasks.ToList())
            {
                if (!tasks.Contains(task))
                    continue;
                if (!Alive(task.owner))
                    tasks.Remove(task);
                else if (task.frame < frame && task.due <= now + 1e-6 && (task.operation == null || task.operation.isDone))
                {
                    if (task.routine != null)
                        Resume(task);
                    else
                    {
                        if (task.repeat > 0f)
                            task.due += task.repeat;
                        else
                            tasks.Remove(task);
                        Send(task.owner, task.method);
                    }
                }
            }
        }

        /// <summary>
        /// Gravity pulls each Rigidbody down unless its solid collider rests on another solid one;
        /// then it moves by its velocity. OnTriggerEnter goes to both objects when an overlap begins
        /// between a trigger and a collider, one of them on a Rigidbody's object.
        /// </summary>
        static void Step()
        {
            List<Collider> colliders = Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            foreach (Rigidbody body in colliders.Select(c => c.GetComponent<Rigidbody>()).Where(b => b != null).Distinct().ToList())
            {
                Collider own = body.GetComponents<Collider>().FirstOrDefault(c => !c.isTrigger);
                if (own != null && colliders.Any(c => c.gameObject != body.gameObject && !c.isTrigger && RestsOn(own, c)))
                    body.velocity.y = Math.Max(body.velocity.y, 0f);
                else
                    body.velocity.y -= gravity * fixedStep;
                body.transform.position += body.velocity * fixedStep;
            }
            HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)
                        || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        continue;
                    overlaps.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            touching = overlaps;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self && other && self.gameObject.activeInHierarchy)
                    Send(behaviour, "OnTriggerEnter", other);
        }

        /// <summary>
        /// True when the two boxes overlap seen from above.
        /// </summary>
        static bool Across(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2f && Math.Abs(d.z) < (a.size.z + b.size.z) / 2f;
        }

        static bool Overlap(Collider a, Collider b)
        {
            return Across(a, b) && Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + b.size.y) / 2f;
        }

        static bool RestsOn(Collider a, Collider b)
        {
            return Across(a, b) && Math.Abs(a.transform.position.y - b.transform.position.y - (a.size.y + b.size.y) / 2f) < 0.01f;
        }

        /// <summary>
        /// Destroys what is due, then loads the scene asked for.
        /// </summary>
        static bool EndOfFrame()
        {
            foreach ((Object obj, double due) entry in doomed.Where(d => d.due <= now + 1e-6).ToList())
            {
                doomed.Remove(entry);
                DestroyNow(entry.obj);
            }
            if (SceneManager.pending < 0)
                return false;
            Load(SceneManager.pending);
            return true;
        }

        /// <summary>
        /// For the host, and at the end of a frame: the old scene's objects go, the new scene's maker
        /// runs, then Awake.
        /// </summary>
        public static void Load(int sceneBuildIndex)
        {
            roots.ToList().ForEach(DestroyNow);
            operations.Clear();
            SceneManager.active = sceneBuildIndex;
            SceneManager.pending = -1;
            building = true;
            SceneManager.makers[sceneBuildIndex]();
            building = false;
            roots.ToList().ForEach(Wake);
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Progress rises over a few frames; then the scene is loaded.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        internal int scene;

        internal void Advance()
        {
            if (progress < 0.9f)
                progress = Math.Min(0.9f, progress + 0.3f);
            else
            {
                progress = 1f;
                isDone = true;
                Engine.operations.Remove(this);
                SceneManager.LoadScene(scene);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>
        /// The phone's tilt; the host sets it.
        /// </summary>
        public static Vector3 acceleration;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// Int values by key, kept in a text file of key=value lines: the path in PLAYERPREFS, else
    /// PlayerPrefs.txt in the working folder. Read on first use, written on change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(Path)
                        ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        static void Save()
        {
            File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            if (HasKey(key) && GetInt(key) == value)
                return;
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
