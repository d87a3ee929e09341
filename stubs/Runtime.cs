// Stand-in for the Unity engine's runtime services: Transform, Time, Input, Screen, PlayerPrefs
// (kept in a file), Debug, Application, audio and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position; Quaternion r = rotation;
            _parent?.children.Remove(this);
            _parent = newParent;
            _parent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // The parent's scale is left out when composing the position, whereas Unity's world
            // position also applies the parents' scale.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, H, S, W }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseDown = new HashSet<int>(), nextMouseDown = new HashSet<int>();
        static bool started;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The host sets this value (a tilt), whereas Unity's acceleration is read-only and comes
        /// from the device.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) { Begin(); return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { Begin(); return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { Begin(); return mouseDown.Contains(button); }
        /// <summary>
        /// Fire1 is the only name known here, and it maps to mouse button 0 alone; any other name
        /// gives false. Unity instead reads the buttons defined in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && GetMouseButtonDown(0);

        /// <summary>The host presses a key: it is down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => nextDown.Add(key);
        /// <summary>The host clicks mouse button 0 at a screen point in the next frame.</summary>
        public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); nextMouseDown.Add(0); }

        static void Begin()
        {
            if (started) return;
            started = true;
            down.UnionWith(nextDown); nextDown.Clear();
            mouseDown.UnionWith(nextMouseDown); nextMouseDown.Clear();
        }
        internal static void EndFrame()
        {
            Begin();
            up.Clear(); up.UnionWith(down); down.Clear(); mouseDown.Clear();
            started = false;
        }
        internal static void Reset() { down.Clear(); up.Clear(); nextDown.Clear(); mouseDown.Clear(); nextMouseDown.Clear(); started = false; acceleration = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed and writable, whereas Unity reports the real display size as
        /// read-only.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    /// <summary>Stored preferences, written to the file named by PLAYERPREFS_FILE (by default in the user's data folder).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != ""
            ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game-scripts", "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] f = line.Split('\t', 3);
                        if (f.Length < 3) continue;
                        values[Uri.UnescapeDataString(f[1])] = f[0] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture)
                            : f[0] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(f[2]);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(kv => kv.Key, StringComparer.Ordinal);

        /// <summary>
        /// Every Set writes the whole file at once, whereas Unity writes its preferences only on
        /// Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>Drops the values read, so the next read takes the file named now.</summary>
        public static void Reload() => values = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Console.WriteLine($"DrawLine {start} -> {end} {color}");
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// The desktop player is always reported from the host OS, never Android or iPhone, so code
        /// that checks for Android never runs its Android path here.
        /// </summary>
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        /// <summary>
        /// The call only prints a line and the program keeps running, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float playingUntil = -1;
        public bool isPlaying => Time.time < playingUntil;

        public void Play()
        {
            if (clip == null) return;
            playingUntil = Time.time + clip.length;
            Console.WriteLine("Sound: " + clip.name);
        }
        public void PlayOneShot(AudioClip oneShot)
        {
            playingUntil = Math.Max(playingUntil, Time.time + oneShot.length);
            Console.WriteLine("Sound: " + oneShot.name);
        }
    }

    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.Networking
{
    /// <summary>Nothing of this namespace is called; it only has to exist.</summary>
    internal static class Unused { }
}
