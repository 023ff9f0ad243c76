// Stand-in for the Unity engine's player loop: the scene's objects, its frames and its
// coroutines. Game time goes on 1/60 s a frame with no real waiting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<string> keysDown = new HashSet<string>();
        private static HashSet<string> keysPressed = new HashSet<string>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static double time;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        // Whether any coroutine still waits to be resumed.
        public static bool Waiting
        {
            get { return coroutines.Count > 0; }
        }

        // Drops the scene that ran before, so that a fresh one can be built.
        public static void NewScene()
        {
            objects.Clear();
            coroutines.Clear();
            keysPressed.Clear();
            time = 0;
            Input.acceleration = new Vector3();
        }

        // The key is down for the next frame.
        public static void PressKey(string name)
        {
            keysPressed.Add(name);
        }

        // Start once before a behaviour's first Update, Update on active objects only, then the
        // coroutines whose wait is over.
        public static void Frame()
        {
            time += FrameTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<string>();

            List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf && b.enabled))
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.wakeTime <= time).ToList())
            {
                coroutines.Remove(coroutine);
                Resume(coroutine);
            }
            keysDown = new HashSet<string>();
        }

        // Runs the coroutine at once up to its first yield.
        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine coroutine)
        {
            if (Run(() => coroutine.routine.MoveNext()))
            {
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.wakeTime = time + (wait == null ? 0 : wait.seconds);
                coroutines.Add(coroutine);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null)
            {
                Run(() => method.Invoke(behaviour, null) == null);
            }
        }

        // Like the engine, an exception in a script is logged and the loop goes on.
        private static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }
    }
}
