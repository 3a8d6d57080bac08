// Stand-in for the Unity player's loop: frames, time, coroutines, the application and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary> Not Unity's API: the host (example, tests) runs the player's frames with Frame(). </summary>
    public static class Engine
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();

        internal static void Later(int frames, Action action) => later.Add((Time.frameCount + frames, action));

        /// <summary> One frame: due work, Start, Update, coroutines, LateUpdate. </summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (var due in later.Where(l => l.frame <= Time.frameCount).ToArray())
            {
                later.Remove(due);
                due.action();
            }
            foreach (var b in Live())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (b.Call("Start") is IEnumerator routine)
                        ((MonoBehaviour)b).StartCoroutine(routine);
                }
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled)
                    b.Call("Update");
            foreach (var m in Live().OfType<MonoBehaviour>())
                foreach (var c in m.routines.ToArray())
                    if (m && m.gameObject.activeInHierarchy && c.frame < Time.frameCount && !c.Step())
                        m.routines.Remove(c);
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled)
                    b.Call("LateUpdate");
            Input.buttonsDown.Clear();
        }

        static IEnumerable<Behaviour> Live() => behaviours.ToArray().Where(b => b);
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        /// <summary>
        /// Fixed at one sixtieth of a second whatever real time passes, unlike Unity, which
        /// measures each frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }
    }

    /// <summary> Waits a frame on null, until isDone on an AsyncOperation, and runs a yielded IEnumerator nested. </summary>
    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        internal int frame;

        internal Coroutine(IEnumerator routine) => stack.Push(routine);

        internal bool Step()
        {
            frame = Time.frameCount;
            while (stack.Count > 0)
            {
                if (wait is AsyncOperation op && !op.isDone)
                    return true;
                wait = null;
                var top = stack.Peek();
                if (!top.MoveNext())
                    stack.Pop();
                else if (top.Current is IEnumerator nested)
                    stack.Push(nested);
                else
                {
                    wait = top.Current;
                    return true;
                }
            }
            return false;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public static class Application
    {
        public static bool isPlaying => true;

        /// <summary> PERSISTENT_DATA_PATH in the environment points it elsewhere. </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// In this stub, Quit only calls OnApplicationQuit on each registered behaviour and then
        /// returns, so the host keeps running; Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            foreach (var b in Engine.behaviours.ToArray())
                b.Call("OnApplicationQuit");
        }
    }

    public static class Debug
    {
        public class Logger
        {
            public bool logEnabled = true;
        }

        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
                Console.WriteLine(message);
        }

        public static void LogWarning(object message) => Log("Warning: " + message);
    }
}
