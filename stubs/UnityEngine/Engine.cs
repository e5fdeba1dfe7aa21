// Engine stand-in: the frame loop that plays Unity's part (lifecycle called by name, coroutines,
// Invoke, Destroy at the end of the frame, Instantiate, scene loading), with Time, the yield
// instructions, SceneManager, Resources, PlayerPrefs, Debug and the other engine statics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host drives: frames, scene building and the prefabs it registers.</summary>
    public static class Engine
    {
        /// <summary>While set, new objects are prefabs: outside the scene, never updated.</summary>
        public static bool BuildingPrefabs;
        /// <summary>Builds the named scene's objects; a name it does not know gives an empty scene.</summary>
        public static Action<string> SceneBuilder;
        public static string SceneName { get; private set; }
        public static int FrameCount { get; private set; }
        /// <summary>Every line that Debug printed since the last Reset.</summary>
        public static readonly List<string> Log = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string sceneToLoad;
        static bool loading;

        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

        /// <summary>Forgets every object, prefab, coroutine and the clock, and reads PlayerPrefs again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear();
            doomed.Clear();
            invokes.Clear();
            prefabs.Clear();
            Log.Clear();
            sceneToLoad = null;
            FrameCount = 0;
            Time.Reset();
            PlayerPrefs.Load();
        }

        /// <summary>Loads a scene at once, as at the start of the program.</summary>
        public static void Start(string scene)
        {
            sceneToLoad = scene;
            EndFrame();
        }

        public static void Frame(float seconds)
        {
            FrameCount++;
            Time.Advance(seconds);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Live(mb) && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Physics steps once per frame with the frame's delta here, where Unity runs physics
            // on a fixed timestep, zero or more times a frame.
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Live(mb) && mb.started) Call(mb, "Update");
            }
            foreach (Tuple<MonoBehaviour, string, float> call in invokes.ToArray())
            {
                if (call.Item3 > Time.time) continue;
                invokes.Remove(call);
                // A method name that is not found is skipped silently here, where Unity's Invoke
                // logs that the method couldn't be called.
                if (!call.Item1.destroyed) Call(call.Item1, call.Item2);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed) co.done = true;
                if (!co.done && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (MonoBehaviour mb in Behaviours())
            {
                // OnGUI runs once per frame here, while Unity calls it once per GUI event, usually
                // several times a frame.
                if (Live(mb) && mb.started) Call(mb, "OnGUI");
            }
            EndFrame();
        }

        static void EndFrame()
        {
            DestroyDue();
            if (sceneToLoad == null) return;
            string scene = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            }
            SceneName = scene;
            int first = objects.Count;
            loading = true;
            try { SceneBuilder?.Invoke(scene); }
            finally { loading = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Awake(c);
            }
            DestroyDue();
        }

        public static IEnumerable<GameObject> SceneObjects() { return objects; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) all.Add(mb);
                }
            }
            return all;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Awake(Component c)
        {
            if (loading || c.awoken || c.destroyed) return;
            c.awoken = true;
            // Unity also calls OnEnable right after Awake on an active object, and this engine
            // does not.
            if (c is MonoBehaviour mb) Call(mb, "Awake");
            else c.OnAwake();
        }

        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        /// <summary>As in Unity, turning an object off stops the coroutines running on it.</summary>
        internal static void Deactivated()
        {
            foreach (Coroutine co in coroutines)
            {
                if (!co.owner.gameObject.activeInHierarchy) co.done = true;
            }
        }

        // ---- calls by name: the most derived declaration wins ----

        static MethodInfo Find(Type type, string name, Type argument)
        {
            string key = type.FullName + ":" + name + ":" + argument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (argument == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argument))
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name, object argument = null)
        {
            MethodInfo m = Find(mb.GetType(), name, argument?.GetType());
            if (m == null) return;
            try
            {
                m.Invoke(mb, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Sends a message to every script on the object, as Unity sends physics messages.</summary>
        internal static void Send(GameObject go, string name, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, argument);
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = FrameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
            else if (current is IEnumerator nested && !(current is CustomYieldInstruction)) current = StartCoroutine(co.owner, nested);
            co.waitingFor = current;
        }

        static bool Ready(Coroutine co)
        {
            if (co.steppedFrame == FrameCount) return false;
            if (co.waitingFor is WaitForSeconds) return Time.time >= co.resumeAt;
            if (co.waitingFor is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (co.waitingFor is Coroutine inner) return inner.done;
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner) co.done = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float seconds)
        {
            invokes.Add(Tuple.Create(owner, name, Time.time + seconds));
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float seconds)
        {
            if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
        }

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
            {
                if (entry.Value > Time.time) continue;
                doomed.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.isPrefab) return;
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                // No OnDisable or OnDestroy is called when an object or component is destroyed
                // here, unlike Unity, which calls both on its scripts.
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Tuple<Vector3, Quaternion> pose)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (pose != null)
            {
                copy.transform.position = pose.Item1;
                copy.transform.rotation = pose.Item2;
            }
            if (copy.activeInHierarchy) Activated(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool building = BuildingPrefabs;
            BuildingPrefabs = false;
            GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            BuildingPrefabs = building;
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActiveQuietly(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>Copies what Unity serializes: a script's public and [SerializeField] fields, and a
        /// built-in component's settings; references inside the prefab point at the copies.</summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool builtIn = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!builtIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Each field that passes these checks is copied as its value, and Remap copies
                    // only arrays and generic lists. So a Dictionary or an instance of a plain
                    // [Serializable] class ends up shared between the original and the clone.
                    // Unity does not serialize dictionaries and deep-copies serializable classes.
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void RequestScene(string name) { sceneToLoad = name; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value; } }

        internal static void Advance(float seconds)
        {
            // deltaTime is not clamped here, while Unity caps it at Time.maximumDeltaTime, so one
            // long frame moves time by its whole length.
            deltaTime = seconds * scale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            deltaTime = 0f;
            time = 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under the path, else a file under the output's
        /// Resources folder (text for .csv and .txt, a sound for the rest), else null.</summary>
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out Object prefab)) return prefab;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
            {
                string extension = Path.GetExtension(file);
                // Any file but .csv or .txt loads as an AudioClip. So a .json, .xml or .bytes
                // file, which Unity loads as a TextAsset, comes back as a sound here.
                Object asset = extension == ".csv" || extension == ".txt" ? new TextAsset(File.ReadAllText(file)) : (Object)new AudioClip();
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }

    /// <summary>Kept in the file that the environment variable PLAYERPREFS_FILE names
    /// (PlayerPrefs.txt in the working folder when unset), written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] cells = line.Split('\t');
                if (cells.Length != 3) continue;
                string key = Uri.UnescapeDataString(cells[1]);
                if (cells[0] == "int") values[key] = int.Parse(cells[2], CultureInfo.InvariantCulture);
                else if (cells[0] == "float") values[key] = float.Parse(cells[2], CultureInfo.InvariantCulture);
                else values[key] = Uri.UnescapeDataString(cells[2]);
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string text = pair.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + text);
            }
            File.WriteAllLines(FilePath, lines);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever the machine, where Unity reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// This can be set here, which Unity does not allow, since Unity reports the device's own
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, where Unity gives the current screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Drawing is the renderer's part and is not rebuilt.</summary>
    public static class GUI
    {
        public static Color color { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes, and the
        /// host builds the named scene.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
