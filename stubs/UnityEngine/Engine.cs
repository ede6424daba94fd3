// Stand-in for the Unity player's frame loop, scene loading and the engine's static services
// (Time, Application, SceneManager, PlayerPrefs, Debug, Handheld). It runs the scripts' callbacks
// by name as the player does; the host (stubs/Host) hands it the scene builder and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static Action<int> Builder;
        public static int Scene;
        public static bool Quitting;
        public static (float x, float y)? Tap;
        public static readonly List<string> Drawn = new List<string>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        static int pendingLoad = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static List<GameObject> Active => Objects.Where(o => o.activeSelf).ToList();
        internal static IEnumerable<Component> Components => Active.SelectMany(o => o.components);
        public static List<MonoBehaviour> Behaviours => Components.OfType<MonoBehaviour>().ToList();

        public static void Load(int index)
        {
            foreach (GameObject o in Objects)
                o.Destroy();
            Objects.Clear();
            Invokes.Clear();
            pendingLoad = -1;
            Scene = index;
            Debug.Log("Scene " + index + " loaded");
            Builder(index);
        }

        internal static void LoadAtEndOfFrame(int index) => pendingLoad = index;

        public static void Frame()
        {
            time += Time.deltaTime;
            Call("Start", b => !b.started && (b.started = true));
            Call("Update");
            foreach (var call in Invokes.Where(i => i.due <= time + 0.001).ToList())
            {
                Invokes.Remove(call);
                if (call.target)
                    Send(call.target, call.method);
            }
            Call("LateUpdate");
            // Bodies move after LateUpdate, so a velocity set in Update shows in the position
            // within the same frame; Unity steps physics before Update.
            foreach (Rigidbody body in Components.OfType<Rigidbody>())
                if ((body.constraints & RigidbodyConstraints.FreezePosition) == 0)
                    body.transform.position += body.velocity * Time.deltaTime;
            Drawn.Clear();
            Call("OnGUI");
            Tap = null;
            if (pendingLoad < 0)
                return;
            // The new scene's objects wake and start in the next frame, before it is seen.
            Load(pendingLoad);
            Frame();
        }

        static void Call(string method, Func<MonoBehaviour, bool> when = null)
        {
            foreach (MonoBehaviour b in Behaviours)
                if (b && b.enabled && b.gameObject.activeSelf && (when == null || when(b)))
                    Send(b, method);
        }

        /// <summary>Sends a message by name to every behaviour of an active object, disabled ones too, as the player does.</summary>
        public static void Send(GameObject target, string method, object argument)
        {
            if (target.activeSelf)
                foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                    Send(b, method, argument);
        }

        public static void Send(MonoBehaviour b, string method, params object[] arguments)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return;
            try
            {
                info.Invoke(b, info.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(b.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 s times timeScale, so a game second is always 50 frames, whereas Unity
        /// measures deltaTime from real frame times.
        /// </summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.Scene;
        public static void LoadLevel(int index) => Engine.LoadAtEndOfFrame(index);
        public static void Quit()
        {
            Debug.Log("Quit");
            Engine.Quitting = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the process ends; Unity saves PlayerPrefs
        /// to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.Scene };
        public static void LoadScene(int index) => Engine.LoadAtEndOfFrame(index);
    }
}
