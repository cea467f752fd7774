// Stand-in for the Unity engine's player loop, scenes, time, input and logging, written for this project. The host
// (example/) uses the Engine class to register scenes, step frames, report collisions and reset between tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        internal static int sceneToLoad = -1;

        /// <summary>What each scene index builds (host-only).</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>Set by Application.Quit (host-only).</summary>
        public static bool quit;
        /// <summary>The live objects of the scene, in creation order (host-only).</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly)) yield return f;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        /// <summary>Calls a message such as Awake or Update by name, whatever its access.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            var m = Find(c.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static List<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>One frame: Start, FixedUpdate, Update, due invokes, coroutines, then end-of-frame destroys and scene loads.</summary>
        public static void Step(float dt = 1f / 60)
        {
            now += dt;
            Time.deltaTime = dt;
            foreach (var b in Running()) if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once a step with the frame's dt as deltaTime, where Unity
            // runs it zero or more times a frame at the fixed time step and fixedDeltaTime.
            foreach (var b in Running()) if (!b.destroyed) Call(b, "FixedUpdate");
            foreach (var b in Running()) if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                Call(i.target, i.method);
            }
            foreach (var c in coroutines.ToList())
                if (c.owner.destroyed || !c.routine.MoveNext()) coroutines.Remove(c);
            foreach (var d in destroys.Where(d => d.at <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                foreach (var o in objects.Where(o => o.transform.parent is null && !o.keep).ToList()) DestroyNow(o);
                scenes[index]();
            }
            Input.EndFrame();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // Destroying a Transform falls through and destroys its whole GameObject here, where
            // Unity refuses and logs an error.
            if (obj is Component c && !(c is Transform))
            {
                Disable(c);
                c.gameObject.components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var comp in go.components) Disable(comp);
            go.destroyed = true;
            go.transform.parentT?.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void Disable(Component c)
        {
            // Only OnDisable is sent; Unity would also send OnDestroy.
            if (c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
            c.destroyed = true;
        }

        /// <summary>Reports that a and b touched: OnCollisionEnter on both sides, each seeing the other (host-only).</summary>
        public static bool Collide(GameObject a, GameObject b)
        {
            if (!a || !b || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            Vector3 point = (a.transform.position + b.transform.position) / 2;
            Vector3 normal = a.transform.position - b.transform.position;
            normal.y = 0;
            foreach (var (self, other, n) in new[] { (a, b, normal.normalized), (b, a, -normal.normalized) })
            {
                var collision = new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point, normal = n } } };
                foreach (var m in self.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnCollisionEnter", collision);
            }
            return true;
        }

        /// <summary>Destroys everything and clears time, input, timers and loaded resources, so that a test starts clean.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            Resources.cache.Clear();
            now = 0;
            sceneToLoad = -1;
            quit = false;
            Screen.width = 1920;
            Screen.height = 1080;
            Input.EndFrame();
            Input.SetMouse(false, Vector3.zero);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        /// <summary>
        /// Nothing stops here: the flag only records the call for the host.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>
    /// Only the names match Unity's KeyCode; the numbers differ (in Unity, Escape is 27 and A is
    /// 97).
    /// </summary>
    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 exists; any other button always reads false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        /// <summary>The key goes down in the next frame (host-only).</summary>
        public static void Press(KeyCode key) => keysDown.Add(key);

        /// <summary>Mouse button 0 held or not, at a screen position (host-only).</summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            mouseDown |= held && !mouseHeld;
            mouseHeld = held;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written too and private fields are not, where Unity's JsonUtility
        /// writes only serializable fields, including private ones marked SerializeField.
        /// </summary>
        public static string ToJson(object obj) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is dropped; Unity keeps it as the attribute's oldName.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
