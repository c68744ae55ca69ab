// Stand-in for the Unity engine's value types and static services (vectors, colours, time, input,
// random numbers, saved preferences, JSON, logging, application, screen and device).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// A frame lasts 1/60 s scaled by timeScale; fixed steps last 0.02 s.
    /// </summary>
    public static class Time
    {
        internal const float frameTime = 1f / 60f;

        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Here deltaTime is a fixed 1/60 s times timeScale; in Unity it is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime { get { return frameTime * timeScale; } }
        /// <summary>
        /// Here fixedDeltaTime is always 0.02, while Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
    }

    /// <summary>
    /// Input that the host feeds for the next frame; it clears at the end of that frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttons.Contains(button); }

        public static void FeedKey(KeyCode key) { keys.Add(key); }
        public static void FeedMouseButton(int button) { buttons.Add(button); }

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>
        /// The int form leaves out max.
        /// </summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>
        /// The float form includes both ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    /// <summary>
    /// Saved preferences, kept in memory: every start is a new install.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>
    /// JSON over public fields, handed on to System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties and dictionaries, which Unity's
        /// JsonUtility leaves out.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>
    /// Logging to standard error.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// The context is ignored here; in the Unity editor it marks which object logged the
        /// message.
        /// </summary>
        public static void Log(object message, Object context = null) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message, Object context = null) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message, Object context = null) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Set once Quit has been called; the host then ends.
        /// </summary>
        public static bool isQuitting { get; private set; }

        public static void Quit() { isQuitting = true; }
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1080 by 1920 here, while Unity reports the real display or window
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// The device: each vibration is counted and reported to the host.
    /// </summary>
    public static class Handheld
    {
        public static int vibrateCount { get; private set; }
        public static event Action Vibrated;

        public static void Vibrate()
        {
            vibrateCount++;
            Vibrated?.Invoke();
        }
    }

    /// <summary>
    /// An orthographic camera at the origin, 100 pixels a unit, centred on the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // The first camera on an active object wins here, with no check of the MainCamera
                // tag or of enabled, unlike Unity's Camera.main.
                foreach (GameObject go in PlayerLoop.AllObjects())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * 100f, Screen.height / 2f + offset.y * 100f, offset.z);
        }
    }
}
