// Stand-in for the Unity player loop, its clocks and input, Resources, scenes, PlayerPrefs and the small static
// services (Application, Screen, Cursor, AudioListener, Debug, LayerMask). Engine is what the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop: the host registers scenes and prefabs, presses keys and runs frames.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame stands for exactly 1/60 of a second, whatever real time it takes, where
        /// Unity measures each frame's length; realtimeSinceStartup likewise advances only by this
        /// step.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static int loadFrames;
        static float fixedTime;
        internal static bool inFixed;

        /// <summary>The scene last built, the exceptions the scripts threw, and whether Application.Quit ran.</summary>
        public static string sceneName { get; private set; }
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quit { get; internal set; }

        internal class Timer { public MonoBehaviour target; public string method; public float time; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.alive);

        /// <summary>A fresh start: the old world is gone, the clocks and dice restart, and prefs are kept in the given file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); behaviours.Clear(); invokes.Clear(); destroys.Clear(); errors.Clear();
            pendingScene = null; sceneName = null; quit = false; fixedTime = 0; Time.realtimeSinceStartup = 0;
            Time.timeScale = 1; AudioListener.volume = 1; Input.releaseAll(); Physics2D.touching.Clear();
            Random.reset();
            PlayerPrefs.open(prefsFile);
        }

        /// <summary>Builds a scene now, as the first scene of a run.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            changeScene();
        }

        /// <summary>An async load: the scene changes at the end of the tenth frame from the first request.</summary>
        internal static void requestScene(string name)
        {
            if (pendingScene == null) loadFrames = 10;
            pendingScene = name;
        }
        internal static void destroyLater(Object obj) => destroys.Add(obj);

        public static void RunFrame()
        {
            Time.realtimeSinceStartup += FrameTime;
            runStarts();
            fixedTime += FrameTime * Time.timeScale;
            // FixedUpdate runs on the same 1/60 step: once per frame at time scale 1, twice at 2,
            // every other frame at 0.5 and never at 0. Unity's default fixed step is 0.02 seconds.
            while (Time.timeScale > 0 && fixedTime >= FrameTime - 1e-6f)
            {
                fixedTime -= FrameTime;
                inFixed = true;
                foreach (MonoBehaviour b in running()) send(b, "FixedUpdate");
                runStarts();
                Physics2D.step();
                inFixed = false;
            }
            foreach (MonoBehaviour b in running()) send(b, "Update");
            foreach (Timer t in invokes.ToArray())
            {
                if (!t.target) { invokes.Remove(t); continue; }
                t.time -= Time.deltaTime;
                if (t.time <= 0) { invokes.Remove(t); send(t.target, t.method); }
            }
            // Each coroutine advances one yield per frame, and the yielded value is never read. A
            // WaitForSeconds or a nested routine therefore waits a single frame here, unlike in
            // Unity.
            foreach (MonoBehaviour b in running())
                foreach (IEnumerator c in b.coroutines.ToArray())
                    if (b && !step(c)) b.coroutines.Remove(c);
            Input.endFrame();
            flushDestroys();
            if (pendingScene != null && --loadFrames <= 0) changeScene();
        }

        static bool step(IEnumerator c)
        {
            try { return c.MoveNext(); }
            catch (Exception e) { report(e); return false; }
        }

        static void runStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.alive || !b.gameObject.activeInHierarchy) continue;
                    b.awake = true;
                    if (!b.enabled) continue;
                    b.started = true;
                    any = true;
                    send(b, "Start");
                }
            }
        }

        internal static IEnumerable<MonoBehaviour> running() => behaviours.ToArray().Where(isRunning);

        /// <summary>Started, enabled and on an active object: it gets its frame and collision messages.</summary>
        internal static bool isRunning(MonoBehaviour b) => b.started && b.enabled && b.alive && b.gameObject.activeInHierarchy;

        /// <summary>Calls a message method by name: the most derived declaration of any visibility.</summary>
        internal static void send(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null || !b.alive) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { report(e.InnerException); }
        }

        static void report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static void flushDestroys()
        {
            while (destroys.Count > 0)
            {
                Object[] list = destroys.ToArray();
                destroys.Clear();
                foreach (Object o in list) destroyNow(o);
            }
        }

        static void destroyNow(Object o)
        {
            if (!o.alive) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) destroyNow(child.gameObject);
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                    if (b.awake) send(b, "OnDestroy");
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == (object)g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awake) send(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
            }
        }

        static void changeScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) destroyLater(g);
            flushDestroys();
            invokes.Clear();
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.Error.WriteLine("Scene '" + name + "' is not registered");
                return;
            }
            sceneName = name;
            build();
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>1/60 in FixedUpdate; 1/60 times the time scale elsewhere.</summary>
        public static float deltaTime => Engine.inFixed ? Engine.FrameTime : Engine.FrameTime * timeScale;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>Host side: a key goes down (seen by GetKeyDown this frame) or up.</summary>
        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);
        internal static void releaseAll() { held.Clear(); down.Clear(); }
        internal static void endFrame() => down.Clear();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
    }

    public static class Resources
    {
        /// <summary>The host's prefab for the path, else a blank placeholder named after the path's last part.</summary>
        public static Object Load(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // An unknown path gives a blank object instead of null as in Unity, so code that
            // checks the result for null will not see a missing prefab.
            return new GameObject(name, Engine.prefabs.TryGetValue(path, out Func<GameObject> build) ? build : () => new GameObject(name));
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only raises the flag the host reads, where Unity's player would close.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Nothing is shown, so the resolution the game asks for goes nowhere.</summary>
    public static class Screen
    {
        public static void SetResolution(int w, int h, bool full) { }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output instead of Unity's log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ui2" };
        public int value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int i = Array.IndexOf(names, n); if (i >= 0) mask |= 1 << i; }
            return mask;
        }
    }

    /// <summary>Kept in a file (one "kind key value" line each), written on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }

        static void save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        static void set(string key, object value) { values[key] = value; save(); }
        public static void SetInt(string key, int value) => set(key, value);
        public static void SetFloat(string key, float value) => set(key, value);
        public static void SetString(string key, string value) => set(key, value);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void DeleteKey(string key) { if (values.Remove(key)) save(); }
        public static void DeleteAll() { values.Clear(); save(); }
    }
}
