// Stand-in for the Unity engine: the host side. The host (play/, tests) drives frames, clicks and scene loads
// through this class; the lifecycle calls (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnMouseUp)
// are found by name, most derived declaration first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static bool QuitRequested, BillingPaid;
        public static SystemLanguage Language;
        public static RuntimePlatform Platform;
        public static NetworkReachability Reachability;
        public static Dictionary<string, string> Hosts;
        public static string DataPath;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly System.Type[] ViewTypes = { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(InputField),
            typeof(SpriteRenderer), typeof(ParticleSystem), typeof(AudioSource) };
        internal static int frame;
        internal static bool mouseDown;
        internal static string pendingScene;
        /// <summary>
        /// Game time is the frame count over 30 with no link to the wall clock, so Time.deltaTime
        /// is always 1/30 and Run(1) is exactly 30 Steps.
        /// </summary>
        internal static double Now => frame / 30.0;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static List<Action> posts = new List<Action>();
        static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly Dictionary<string, string> scenes = new Dictionary<string, string>();
        static readonly Dictionary<(System.Type, string, int, int), MethodInfo> methods = new Dictionary<(System.Type, string, int, int), MethodInfo>();

        static Engine() => Settings(null);

        public static void Reset(string dataPath = null)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            posts.Clear();
            tickers.Clear();
            scenes.Clear();
            Resources.cache.Clear();
            pendingScene = null;
            frame = 0;
            mouseDown = false;
            QuitRequested = false;
            BillingPaid = false;
            Settings(dataPath);
            PlayerPrefs.Load();
        }

        static void Settings(string dataPath)
        {
            string Env(string key, string def) => Environment.GetEnvironmentVariable(key) is string v && v != "" ? v : def;
            DataPath = Path.GetFullPath(dataPath ?? Env("GAME_DATA_PATH", "./data"));
            Directory.CreateDirectory(DataPath);
            Language = Enum.Parse<SystemLanguage>(Env("GAME_LANGUAGE", "ChineseSimplified"));
            Platform = Enum.Parse<RuntimePlatform>(Env("GAME_PLATFORM", "Android"));
            string net = Env("GAME_NETWORK", "wifi");
            Reachability = net == "none" ? NetworkReachability.NotReachable
                : net == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
            Hosts = new Dictionary<string, string>();
            foreach (string pair in Env("GAME_HOSTS", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                Hosts[kv[0].Trim()] = kv[1].Trim();
            }
        }

        // One frame of 1/30 s.
        public static void Step()
        {
            frame++;
            List<Action> run = posts;
            posts = new List<Action>();
            foreach (Action a in run) Try(a);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awoken && mb.onEnabled && !mb.started && !mb.destroyed && mb.bornFrame < frame)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "Update");
            // A coroutine started in this frame goes on in the next one.
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.bornFrame < frame && (c.owner.destroyed || !c.Advance())) c.done = true;
            coroutines.RemoveAll(c => c.done);
            foreach (Func<bool> t in tickers.ToArray())
            {
                bool keep = false;
                try { keep = t(); } catch (Exception e) { Report(e); }
                if (!keep) tickers.Remove(t);
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            // The scene is built all at once at the end of the frame that asked for it, where
            // Unity's LoadLevelAsync loads it over later frames.
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30 - 1e-4); n > 0; n--) Step();
        }

        // Active object by path, no placeholders.
        public static GameObject Find(string path) => FindIn(Roots(), path.Split('/'), 0);

        static GameObject FindIn(List<GameObject> list, string[] parts, int i)
        {
            foreach (GameObject g in list)
            {
                if (g.name != parts[i] || !g.active) continue;
                if (i == parts.Length - 1) return g;
                GameObject r = FindIn(g.transform.children.ConvertAll(t => t.gameObject), parts, i + 1);
                if (r != null) return r;
            }
            return null;
        }

        public static bool Click(string path)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                Console.WriteLine("click: no active object " + path);
                return false;
            }
            return Click(go);
        }

        // A tap: Input.GetMouseButtonDown(0) for this frame, Button.onClick when interactable, OnMouseUp, then a frame.
        public static bool Click(GameObject go)
        {
            mouseDown = true;
            foreach (Component c in go.components.ToArray())
                if (c is Button b && b.interactable) Try(b.onClick.Invoke);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Call(mb, "OnMouseUp");
            Step();
            mouseDown = false;
            return true;
        }

        public static void Slide(string path, float value)
        {
            GameObject go = Find(path);
            if (go == null) { Console.WriteLine("slide: no active object " + path); return; }
            Try(() => go.GetComponent<Slider>().value = value);
            Step();
        }

        public static void Type(string path, string text)
        {
            GameObject go = Find(path);
            if (go == null) { Console.WriteLine("type: no active object " + path); return; }
            go.GetComponent<InputField>().text = text;
            Step();
        }

        public static void RegisterScene(string name, string file) => scenes[name] = file;

        // Now: destroys the roots not kept by DontDestroyOnLoad and builds the scene (Awake/OnEnable now, Start next Step).
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out string file))
            {
                Console.Error.WriteLine("LoadScene: no scene registered as " + name);
                return;
            }
            foreach (GameObject g in Roots())
                if (!g.kept) DestroyNow(g);
            Resources.BuildScene(File.Exists(file) ? file : Path.Combine(AppContext.BaseDirectory, file));
        }

        // Active objects, two spaces per depth, with the text of a non-empty Text.
        public static string Tree()
        {
            var sb = new StringBuilder();
            void Walk(GameObject g, int depth)
            {
                if (!g.active) return;
                sb.Append(' ', depth * 2).Append(g.name);
                foreach (Component c in g.components)
                    if (c is Text t && !string.IsNullOrEmpty(t.text)) { sb.Append("  \"").Append(t.text.Replace("\n", "\\n")).Append('"'); break; }
                sb.Append('\n');
                foreach (Transform ch in g.transform.children) Walk(ch.gameObject, depth + 1);
            }
            foreach (GameObject r in Roots()) Walk(r, 0);
            return sb.ToString();
        }

        internal static void Post(Action a) => posts.Add(a);
        public static void AddTicker(Func<bool> tick) => tickers.Add(tick);

        internal static List<GameObject> Roots() => objects.FindAll(g => g.transform.parentT == null);

        static List<MonoBehaviour> Behaviours()
        {
            var l = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) l.Add(mb);
            return l;
        }

        // ---- lifecycle ----

        internal static void Activate(GameObject go)
        {
            if (!go.live || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform ch in go.transform.children.ToArray()) Activate(ch.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.live || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Sleep(c, true);
            foreach (Transform ch in go.transform.children.ToArray()) Deactivate(ch.gameObject);
        }

        // OnDisable; deactivating the object (not disabling the component) also stops its coroutines.
        internal static void Sleep(Component c, bool stopCoroutines)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (stopCoroutines) StopCoroutines(mb);
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine);
            if (co.Advance()) coroutines.Add(co);
            else co.done = true;
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, mb)) c.done = true;
        }

        internal static void QueueDestroy(Object o)
        {
            if (o != null && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                if (go.live && go.activeInHierarchy) Deactivate(go);
                go.transform.parentT?.children.Remove(go.transform);
                Kill(go);
            }
            else if (o is Component c)
            {
                // A Transform is never removed; Unity also refuses to destroy one, but it logs an
                // error, which this stub does not.
                if (c is Transform) return;
                Sleep(c, true);
                if (c.awoken) Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c.awoken) Call(c, "OnDestroy");
            objects.Remove(go);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        // ---- calls by name ----

        // The first method of that name walking from the most derived class to its bases (any visibility),
        // with at most max parameters, preferring want parameters.
        internal static MethodInfo FindMethod(System.Type type, string name, int want, int max)
        {
            var key = (type, name, want, max);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (System.Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = mi.GetParameters().Length;
                    if (mi.Name == name && n <= max && !mi.IsGenericMethodDefinition && (m == null || n == want)) m = mi;
                }
            return methods[key] = m;
        }

        internal static object Call(Component c, string method)
        {
            MethodInfo m = FindMethod(c.GetType(), method, 0, 0);
            return m == null ? null : Invoke(c, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { Report(e); return null; }
        }

        static void Try(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        // As Unity logs an exception of a game callback and goes on with the frame.
        internal static void Report(Exception e)
        {
            // Only the exception's type, message and first stack line are printed, where Unity's
            // console keeps the whole stack trace.
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            string where = e.StackTrace?.Split('\n')[0].Trim();
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + (where != null ? "\n  " + where : ""));
        }
    }
}
