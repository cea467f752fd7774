// Stand-in for the Unity engine's components and assets (Rigidbody, colliders, audio, Animator, Camera), its
// Resources folder (read from the Resources folder copied beside the game) and PlayerPrefs (kept in one file),
// written for this project. No physics simulation, no rendering, no sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    // Velocity is kept and changed by forces, but nothing moves a body but the game's own code.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// Sets the position at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            bool once = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
            // Mass is ignored, and Force and Acceleration scale by the frame's deltaTime; Unity
            // divides Force and Impulse by mass and uses the fixed time step.
            velocity += once ? force : force * Time.deltaTime;
        }
    }

    public class SphereCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause; in Unity it turns false once a clip that does not loop
        /// has ended.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty here, where Unity's Animator.Update advances the animator by the given time.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>.json/.txt/.xml give a TextAsset, .prefab a GameObject, .wav an AudioClip; null when missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out var asset))
            {
                string file = new[] { ".json", ".txt", ".xml", ".prefab", ".wav" }
                    .Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
                if (file == null) return null;
                switch (Path.GetExtension(file))
                {
                    case ".prefab": asset = Prefab(XElement.Load(file), null); break;
                    case ".wav": asset = Wav(file); break;
                    default: asset = new TextAsset(File.ReadAllText(file)); break;
                }
                asset.name = Path.GetFileName(path);
                cache[path] = asset;
            }
            // Only the first file in extension order is cached for a path, so another type gets
            // null, where Unity returns that path's asset of the requested type.
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static AudioClip Wav(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(b, 28);
            return new AudioClip { length = (b.Length - 44) / (float)byteRate };
        }

        // <object name="..."> holds its components by type name (an attribute sets a field, naming a resource
        // where the field is an asset) and its child <object>s.
        static GameObject Prefab(XElement e, Transform parent)
        {
            var go = new GameObject((string)e.Attribute("name"), true);
            go.transform.SetLocal(parent, Vector3.zero, Quaternion.identity, Vector3.one);
            foreach (var child in e.Elements())
            {
                if (child.Name == "object") { Prefab(child, go.transform); continue; }
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == child.Name.LocalName && typeof(Component).IsAssignableFrom(t));
                var c = go.AddComponent(type);
                foreach (var a in child.Attributes())
                {
                    var f = type.GetField(a.Name.LocalName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f.FieldType.IsArray)
                    {
                        var names = a.Value.Split(',');
                        var array = Array.CreateInstance(f.FieldType.GetElementType(), names.Length);
                        for (int i = 0; i < names.Length; i++) array.SetValue(Load(names[i].Trim(), f.FieldType.GetElementType()), i);
                        f.SetValue(c, array);
                    }
                    else f.SetValue(c, typeof(Object).IsAssignableFrom(f.FieldType) ? Load(a.Value, f.FieldType) : Convert.ChangeType(a.Value, f.FieldType));
                }
            }
            return go;
        }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints = new Dictionary<string, int>(); public Dictionary<string, string> strings = new Dictionary<string, string>(); }
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store store;

        /// <summary>The file the save is kept in, in the working folder.</summary>
        public static string path = "PlayerPrefs.json";

        static Store Data => store ??= File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
        static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Data, options));

        public static int GetInt(string key) => Data.ints.TryGetValue(key, out int v) ? v : 0;
        public static string GetString(string key) => Data.strings.TryGetValue(key, out var v) ? v : "";
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        /// <summary>
        /// Every set writes the file at once; Unity keeps changes in memory until PlayerPrefs.Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }

        /// <summary>Every key and value, one a line (host-only).</summary>
        public static string Dump() => string.Join("\n", Data.ints.Select(p => p.Key + " = " + p.Value)
            .Concat(Data.strings.Select(p => p.Key + " = \"" + p.Value + "\"")).OrderBy(l => l, StringComparer.Ordinal));
    }
}
