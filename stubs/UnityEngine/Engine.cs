// A stand-in for the Unity engine (not Unity): the frame loop, time, input, scenes and the other
// static services that the scripts in src/ call. Engine is the host's part: what Unity's player
// does by itself (run the frames, keep prefabs out of the scene).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Time is counted in steps of 1/300 s: a frame (1/60 s) is 5 of them, a fixed step (0.02 s) 6.
        const int frameTicks = 5;
        const int fixedTicks = 6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static bool loading;
        internal static int frame;
        static long ticks;
        static long fixedTime;

        internal static double now { get { return ticks / 300.0; } }

        // Keeps a prefab and its children outside the scene: it doesn't run and isn't hit.
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
            return prefab;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            ticks += frameTicks;
            while (fixedTime + fixedTicks <= ticks)
            {
                fixedTime += fixedTicks;
                Time.deltaTime = Time.fixedDeltaTime;
                each(b => b.start());
                each(b => b.send("FixedUpdate", null));
                Physics.step();
            }
            Time.deltaTime = frameTicks / 300f;
            each(b => b.start());
            each(b => b.send("Update", null));
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    (c as MonoBehaviour)?.resume();
                }
            }
            foreach (Object o in destroying.ToArray())
            {
                if (o is GameObject g)
                {
                    g.destroy();
                }
                else if (o is Component c && c.gameObject.components.Remove(c))
                {
                    c.destroyed = true;
                }
            }
            destroying.Clear();
            Input.endFrame();
            SceneManager.loadPending();
        }

        static void each(Action<MonoBehaviour> call)
        {
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.running)
                    {
                        call(b);
                    }
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Set only by Engine: exactly 1/60 s in Update and 0.02 s in FixedUpdate, never measured
        /// from real time as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at Unity's default of 0.02 s with no setter, where Unity lets it be changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only ten keys, numbered 0 to 9. Unity's KeyCode has many more and gives them other
        /// values, such as 32 for Space.
        /// </summary>
        Space, A, D, F, H, J, K, L, S, W
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        // A/D are the Horizontal axis, S/W the Vertical one.
        public static float GetAxis(string axisName)
        {
            // Jumps straight to -1, 0 or 1 with no smoothing, unlike Unity's default axes. Any
            // name other than Horizontal reads S and W, where Unity throws for an axis it does not
            // know.
            return axisName == "Horizontal" ? axis(KeyCode.A, KeyCode.D) : axis(KeyCode.S, KeyCode.W);
        }

        // The host's part: a key goes down or up before the next frame.
        public static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                up.Add(key);
            }
        }

        internal static void endFrame()
        {
            down.Clear();
            up.Clear();
        }

        static float axis(KeyCode negative, KeyCode positive)
        {
            return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting and nothing stops, so the host must end its own loop, where
            // Unity closes the player.
            quitting?.Invoke();
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static string activeScene = "";
        static string pendingScene;

        // The host builds the scene's objects here; their Awake follows.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void loadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            foreach (GameObject g in Engine.objects.ToArray())
            {
                g.destroy();
            }
            activeScene = pendingScene;
            pendingScene = null;
            Engine.loading = true;
            // Unity runs the new scene's Awake before sceneLoaded. Here the order is reversed
            // because the handler is what creates the objects.
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            Engine.loading = false;
            foreach (GameObject g in Engine.objects.ToArray())
            {
                g.awake();
            }
        }
    }
}
