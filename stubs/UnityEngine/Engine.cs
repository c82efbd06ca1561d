// Stand-in for the Unity player loop, scene loading and Resources: the host (example/) registers
// scenes and prefabs here and runs frames; Time, Application, Resources, Debug and Random are the
// engine's own statics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;

        /// <summary>The scene's live objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.Gone); } }
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static List<(float at, Object target)> destroys = new List<(float, Object)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static string pendingScene;

        /// <summary>Every line that Debug and print wrote, for the host and tests to read.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Errors logged, exceptions thrown by scripts included (the loop goes on, as Unity's does).</summary>
        public static readonly List<string> Errors = new List<string>();

        public static bool QuitRequested;

        public static string LoadedScene { get; private set; }

        /// <summary>Starts over: no objects, scenes, prefabs, timers, prefs or logs.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            sceneBuilders.Clear();
            sceneOrder.Clear();
            resources.Clear();
            invokes = new List<(float, MonoBehaviour, string)>();
            destroys = new List<(float, Object)>();
            coroutines = new List<Coroutine>();
            pendingScene = null;
            LoadedScene = null;
            Log.Clear();
            Errors.Clear();
            QuitRequested = false;
            loading = false;
            Time.Reset();
            AudioListener.pause = false;
            Localization.language = "English";
            GUI.Labels.Clear();
            PlayerPrefs.Use(null);
            UnityEngine.Advertisements.Advertisement.Reset();
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.onAlterationDetected = null;
            CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(null);
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
            sceneOrder.Add(name);
        }

        public static void RegisterResource(string path, Object prefab) { resources[path] = prefab; }

        internal static Object LoadResource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

        /// <summary>Takes a built object out of the scene: it becomes a prefab, which only copies enter.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                objects.Remove(t.gameObject);
                t.gameObject.prefab = true;
            }
            return go;
        }

        internal static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray())
                foreach (Transform d in Tree(c)) yield return d;
        }

        public static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

        internal static string SceneName(int index) { return sceneOrder[index]; }

        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Loads a scene now: objects not kept by DontDestroyOnLoad go, the scene's builder runs.</summary>
        public static void LoadScene(string name)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.persistent) DestroyNow(go);
            LoadedScene = name;
            loading = true;
            try { sceneBuilders[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Wake(go);
        }

        /// <summary>Calls Awake on the scripts of an active object and its active children that have not had it.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        /// <summary>Runs frames of dt seconds until the given game-loop seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames && !QuitRequested; i++) Step(dt);
        }

        /// <summary>One frame: a shown ad closes, Start, physics and FixedUpdate, Update, Invokes, coroutines, OnGUI, destroys, a requested load.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            UnityEngine.Advertisements.Advertisement.Close();
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started || !mb.enabled || mb.Gone || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                object result = CallReturning(mb, "Start");
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            // Physics steps here once per frame, before FixedUpdate, and FixedUpdate runs exactly
            // once per frame whatever dt is. Unity runs FixedUpdate at its own fixed timestep,
            // zero or more times a frame, with physics after it, and it also calls LateUpdate,
            // which this loop never calls.
            if (Time.deltaTime > 0) Physics.Simulate(Time.deltaTime);
            ForEachRunning(live, "FixedUpdate");
            ForEachRunning(live, "Update");
            RunInvokes();
            RunCoroutines();
            GUI.Labels.Clear();
            ForEachRunning(LiveBehaviours(), "OnGUI");
            RunDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.Gone && go.activeInHierarchy)
                    list.AddRange(go.components.OfType<MonoBehaviour>());
            return list;
        }

        static void ForEachRunning(List<MonoBehaviour> live, string method)
        {
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.enabled && !mb.Gone && mb.gameObject.activeInHierarchy)
                    Call(mb, method, null, false);
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((Time.time + delay, target, method));
        }

        static void RunInvokes()
        {
            while (true)
            {
                int i = invokes.FindIndex(x => x.at <= Time.time);
                if (i < 0) return;
                var due = invokes[i];
                invokes.RemoveAt(i);
                if (due.target.Gone) continue;
                if (!Call(due.target, due.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + due.target.GetType().Name + "." + due.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.Gone || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                // Only an unfinished WWW holds a coroutine back: any other yielded value resumes
                // it on the next frame, whereas Unity waits out a WaitForSeconds or a nested
                // coroutine.
                if (co.waitingFor is WWW w && !w.isDone) continue;
                Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (more) co.waitingFor = co.routine.Current;
            else coroutines.Remove(co);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            destroys.Add((Time.time + delay, obj));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(x => x.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the destroyed scripts, unlike Unity, which
        /// calls both.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.Gone) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in Tree(go.transform))
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParentKeepingLocal(null);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Calls a method by name, private too; false when the object has none that fits.</summary>
        internal static bool Call(object target, string method, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(target.GetType(), method, arg, withArg);
            if (m == null) return false;
            Invoke(target, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        static object CallReturning(object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method, null, false);
            return m == null ? null : Invoke(target, m, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo FindMethod(Type type, string name, object arg, bool withArg)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                found = list.ToArray();
                methodCache[(type, name)] = found;
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 && (!withArg || arg == null)) return m;
                if (ps.Length == 1 && withArg && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) return m;
            }
            return withArg && arg != null ? found.FirstOrDefault(m => m.GetParameters().Length == 0) : null;
        }

        /// <summary>Instantiate: copies the whole hierarchy with its field values, references inside it pointed at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            Wake(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParentKeepingLocal(parent);
            copy.transform.localPos = source.transform.localPos;
            copy.transform.localRot = source.transform.localRot;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // For script types only public fields are copied, while Unity also copies private
                // fields marked SerializeField.
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engineType ? BindingFlags.NonPublic : 0);
                foreach (FieldInfo f in t.GetFields(flags))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0) f.SetValue(to, Remap(f.GetValue(from), map));
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            // A dictionary is copied here, unlike Unity, whose serialization skips dictionaries,
            // so a Unity copy keeps only what the script's field initializer or constructor sets.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) copy[e.Key] = e.Value;
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // with the original here, while a Unity copy gets its own instance.
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            // This advances by the frame's dt rather than by wall-clock time as Unity does, so
            // repeated runs give the same values.
            realtimeSinceStartup += dt;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.SceneIndex(Engine.LoadedScene); } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, false); }

        public static void LogError(object message) { Write(message, true); }

        /// <summary>
        /// This draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string lastPrinted;
        static readonly HashSet<string> printedErrors = new HashSet<string>();

        /// <summary>Kept whole in Engine.Log; on the console a line repeating the one before, or an error seen before, is left out.</summary>
        static void Write(object message, bool error)
        {
            string line = (error ? "Error: " : "") + message;
            bool seen = error ? !printedErrors.Add(line) : line == lastPrinted;
            Engine.Log.Add(line);
            if (error) Engine.Errors.Add(line);
            if (seen) return;
            lastPrinted = line;
            Console.WriteLine(line);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>Seeds the generator, for repeatable runs.</summary>
        public static int seed { set { generator = new System.Random(value); } }

        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        /// <summary>
        /// This never returns max exactly, since NextDouble stays below 1, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable sizes, rather than Unity's read-only size of the actual
        /// screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }
}
