// Stand-in for the Unity engine's application services: Application, SceneManager (scenes are not
// written: loading one makes its name the active scene), AsyncOperation, PlayerPrefs (kept in
// memory), Debug, Input (the engine's part holds keys) and the UnityEngine.AI, UnityEngine.UI and
// UnityEngine.EventSystems types the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }
    }

    public static class Debug
    {
        public static List<string> logs { get; } = new List<string>();

        public static void Log(object message)
        {
            Console.WriteLine(message);
            logs.Add(message.ToString());
        }

        // Draws in the editor's scene view, which this stand-in does not have.
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// A key stored with SetString and read here throws an invalid cast, where Unity gives the
        /// default.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? (int)value : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var value) ? (string)value : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Application
    {
        public static List<string> openedURLs { get; } = new List<string>();

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            openedURLs.Add(url);
        }

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation(name);
    }

    // Done, and the scene switched, on the first frame that allows activation.
    public class AsyncOperation
    {
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            loading.Add(this);
        }

        public bool allowSceneActivation { get; set; } = true;
        internal bool isDone { get; private set; }

        internal static void Finish()
        {
            foreach (var operation in loading.FindAll(o => o.allowSceneActivation))
            {
                loading.Remove(operation);
                SceneManager.LoadScene(operation.sceneName);
                operation.isDone = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>
        /// The name switches at once, where Unity's LoadScene finishes the load on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("LoadScene " + sceneName);
            active.name = sceneName;
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        /// <summary>
        /// Only records the target and reports success; nothing moves, unlike Unity's agent, which
        /// plans a path and steers the object.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public float fillAmount { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
