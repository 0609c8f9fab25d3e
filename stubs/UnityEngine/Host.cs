// Stand-in for the Unity engine: the host-facing side. Host resets the scene and the clock, steps
// frames in Unity's order and sets input; Time, Input and Debug read from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static int frame;
        static HashSet<long> contacts = new HashSet<long>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Raised at the start of each frame, after the clock advances (input libraries advance here).</summary>
        public static event Action FrameStarted;

        /// <summary>Empties the scene and resets the clock and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            pendingDestroys.Clear();
            contacts.Clear();
            frame = 0;
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Input.keys.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.keys.Add(key)) Input.keysDown.Add(key);
            if (!down) Input.keys.Remove(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        /// <summary>
        /// One frame: clock, Start, Update, coroutines and Invokes, physics, Destroys, key edges.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // realtimeSinceStartup just copies the game clock here; in Unity it counts real time,
            // independent of deltaTime and timeScale.
            Time.realtimeSinceStartup = Time.time;
            if (FrameStarted != null) FrameStarted();

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && Runs(mb)) Call(mb, "Update");
            }
            // Unlike Unity, no LateUpdate pass follows Update, and physics steps after Update
            // rather than before it.
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (mb.destroyed || !mb.coroutines.Contains(c) || c.resumeFrame > frame || c.resumeTime > Time.time) continue;
                    if (!Advance(c)) mb.coroutines.Remove(c);
                }
                foreach (KeyValuePair<string, float> invoke in mb.invokes.ToList())
                {
                    if (mb.destroyed || invoke.Value > Time.time) continue;
                    mb.invokes.Remove(invoke);
                    // A name with no matching method is skipped silently here, while Unity logs an
                    // error when an Invoke can't be called.
                    Call(mb, invoke.Key);
                }
            }
            Physics.Step(deltaTime, ref contacts);
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToList())
            {
                if (pending.Value > Time.time) continue;
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
            Input.keysDown.Clear();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();
        }

        /// <summary>Runs a coroutine to its next yield; false once it has finished.</summary>
        internal static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeFrame = frame + 1;
            // Anything yielded other than WaitForSeconds waits one frame here; Unity waits for a
            // yielded Coroutine to finish and runs a yielded IEnumerator as a nested coroutine.
            c.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                List<GameObject> hierarchy = new List<GameObject>();
                go.CollectHierarchy(hierarchy);
                foreach (GameObject g in hierarchy)
                {
                    foreach (Component c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParentLocal(null);
            }
            else if (component != null)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.coroutines.Clear();
            }
            c.destroyed = true;
        }

        /// <summary>
        /// Calls a method by name on the most derived class that declares one, any visibility;
        /// false when there is none. Exceptions reach the host.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string methodName, object value = null)
        {
            MethodInfo method = Find(mb.GetType(), methodName);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        static MethodInfo Find(Type type, string methodName)
        {
            string key = type.AssemblyQualifiedName + ":" + methodName;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsAbstract);
            }
            methods[key] = found;
            return found;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>
    /// Members are numbered in declaration order, so casting a KeyCode to int gives other numbers
    /// than Unity's codes, where Space is 32.
    /// </summary>
    public enum KeyCode
    {
        None, Space, LeftShift, LeftControl, RightControl, Keypad1, Alpha1, Comma,
        B, C, D, G, H, J, M, N, S, V, X, Z
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>Takes Unity's key names: "z", ",", "space".</summary>
        public static bool GetKey(string name)
        {
            // An unknown name gives false here; Unity throws an ArgumentException for a key name
            // it doesn't know.
            return keys.Any(k => KeyName(k) == name);
        }

        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxisRaw(string axisName)
        {
            float value;
            // An axis that was never set reads as 0 here, while Unity throws an ArgumentException
            // for an axis not set up in its Input Manager.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        static string KeyName(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.Comma: return ",";
                case KeyCode.Alpha1: return "1";
                case KeyCode.Keypad1: return "[1]";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightControl: return "right ctrl";
                default: return key.ToString().ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
