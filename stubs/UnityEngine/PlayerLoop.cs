// Plain stand-in for the Unity engine: the scene, the frame loop that a host runs with
// PlayerLoop.Step, coroutines, Time and Debug. PlayerLoop is the stand-in's own entry point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static int frame;

        /// <summary>
        /// One frame: Start, FixedUpdate, the physics messages, Update, the navigation agents, the
        /// coroutines, LateUpdate.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Running())
            {
                if (b && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // Unity runs FixedUpdate zero or more times a frame, as many fixed steps as the
            // elapsed time covers. Here it and the physics step run exactly once per Step,
            // whatever deltaTime is.
            Run("FixedUpdate");
            Physics.Step();
            ResumeWaiting(true);
            Run("Update");
            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
            {
                if (agent.enabled)
                    agent.Move(deltaTime);
            }
            ResumeWaiting(false);
            Run("LateUpdate");
        }

        /// <summary>
        /// Empties the scene and resets Time, for a fresh scene.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                go.MarkDestroyed();
            routines.Clear();
            Physics.Clear();
            NavMesh.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.enabled)
                    running.Add(b);
            }
            return running;
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Call(b, message, null);
            }
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, the most derived first; an
        /// exception is logged and the frame goes on. False when the component has no such method.
        /// </summary>
        internal static bool Call(Component c, string name, object arg)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                            method = m;
                    }
                }
                methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, frame));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Resumes the routines waiting for the fixed step, or those that yielded null in an
        /// earlier frame.
        /// </summary>
        static void ResumeWaiting(bool fixedStep)
        {
            List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = routines;
            routines = new List<(MonoBehaviour, IEnumerator, int)>();
            foreach ((MonoBehaviour owner, IEnumerator routine, int started) in waiting)
            {
                bool due = fixedStep ? routine.Current is WaitForFixedUpdate : routine.Current == null && started < frame;
                if (!owner)
                    continue;
                // Unity keeps running a coroutine while its script is disabled and stops it for
                // good when the object is deactivated. Here it is held and resumes once both are
                // back on.
                if (due && owner.enabled && owner.gameObject.activeInHierarchy)
                    Resume(owner, routine);
                else
                    routines.Add((owner, routine, started));
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            if (logMessageReceived != null)
                logMessageReceived(text, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(message, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.Log(message, LogType.Error);
        }
    }
}
