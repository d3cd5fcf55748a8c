// Stand-in for the Unity engine, not Unity's code: the player loop that the host drives (scenes,
// frames, Invoke, coroutines, destroys), Application, scene loading, Resources, PlayerPrefs, Time,
// Random, Mathf, Debug, Input and Screen, with only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part that the host plays: scenes by build index, frames, keys and the editor's gizmo pass.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static (int index, AsyncOperation operation, int frame)? pendingLoad;
        internal static int defer, assets, loadedLevel, frames;

        /// <summary>Set by Application.Quit; the host's frame loop ends.</summary>
        public static bool quitting;

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Builds an asset, such as a prefab: its objects stay out of every scene.</summary>
        public static T Asset<T>(Func<T> build)
        {
            assets++;
            try
            {
                return build();
            }
            finally
            {
                assets--;
            }
        }

        /// <summary>Sets a serialized field, private ones too, as Unity's loader does.</summary>
        public static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        public static void ReleaseKey(KeyCode key) => released.Add(key);

        /// <summary>Runs one frame: Start as due, Update, due Invokes, coroutines, a pending scene load, due destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frames++;
            List<MonoBehaviour> live = ActiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && Running(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && Running(b)))
            {
                Send(b, "Update");
            }
            foreach (var call in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                if (invokes.Remove(call) && !call.target.destroyed)
                {
                    Send(call.target, call.method);
                }
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            if (pendingLoad is (int index, AsyncOperation operation, int frame) && frame <= frames)
            {
                pendingLoad = null;
                Load(index);
                operation.isDone = true;
            }
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            released.Clear();
        }

        /// <summary>The editor's scene-view pass: OnDrawGizmos on all, OnDrawGizmosSelected on the selected object.</summary>
        public static void DrawGizmos(GameObject selected)
        {
            foreach (MonoBehaviour b in ActiveComponents().OfType<MonoBehaviour>().ToList())
            {
                Send(b, "OnDrawGizmos");
                if (b.gameObject == selected)
                {
                    Send(b, "OnDrawGizmosSelected");
                }
            }
        }

        /// <summary>The scene loads at the end of this frame, or of a later one for an asynchronous load.</summary>
        internal static AsyncOperation LoadLevel(int index, int laterFrames)
        {
            var operation = new AsyncOperation();
            pendingLoad = (index, operation, frames + laterFrames);
            return operation;
        }

        internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;

        static void Load(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent is null && !g.persistent).ToList())
            {
                DestroyNow(go);
            }
            loadedLevel = index;
            int first = objects.Count;
            defer++;
            scenes[index].build();
            defer--;
            foreach (GameObject go in objects.Skip(first).Where(g => g.transform.parent is null).ToList())
            {
                Activate(go);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            go.transform.parent = null;
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static IEnumerable<Component> ActiveComponents() => Active().SelectMany(g => g.components);

        internal static bool Live(GameObject go) => defer == 0 && !go.isAsset && go.activeInHierarchy;

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake on the first activation, then OnEnable, through the object and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (!Live(go))
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Enable(b);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed)
            {
                Send(b, "OnEnable");
            }
        }

        /// <summary>Calls a method without arguments by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loadedLevel;

        public static void LoadLevel(int index) => Engine.LoadLevel(index, 0);

        public static void LoadLevel(string name) => Engine.LoadLevel(Engine.SceneIndex(name), 0);

        public static void Quit() => Engine.quitting = true;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    /// <summary>Prefabs by path, registered by the game's resources and built on the first load.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static void Register(string path, Func<GameObject> build) => builders[path] = build;

        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out GameObject prefab) && builders.TryGetValue(path, out Func<GameObject> build))
            {
                loaded[path] = prefab = Engine.Asset(build);
            }
            return prefab;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Seeded with 0, so that a run repeats; InitState sets another seed.</summary>
    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { C }

    public static class Input
    {
        /// <summary>True in the frame in which the host reports the key released.</summary>
        public static bool GetKeyUp(KeyCode key) => Engine.released.Contains(key);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadLevel(sceneBuildIndex, 1);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadLevel(Engine.SceneIndex(sceneName), 1);
    }
}
