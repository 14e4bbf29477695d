// Stand-in for the Unity engine (not Unity's code): time, input, application, logging, device
// storage, and the plain sound, art, physics and camera types the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed step taken from targetFrameRate, or 1/30 when that is unset, where Unity
        /// measures the real frame time.
        /// </summary>
        public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
        public static float fixedDeltaTime => 0.02f;
    }

    public enum SystemLanguage { English, Japanese }
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static int targetFrameRate = -1;
        internal static bool quitRequested;
        /// <summary>
        /// Always LinuxPlayer, whatever the machine.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
        /// <summary>
        /// Only prints the address, and no browser opens, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Host.Print("OpenURL " + url);
        /// <summary>
        /// Sets a flag that the host checks between frames and prints a line. The process keeps
        /// running, unlike Unity's player, which exits.
        /// </summary>
        public static void Quit() { quitRequested = true; Host.Print("Application.Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 640 by 960 screen, unlike Unity's, which reports the real window size.
        /// </summary>
        public static int width => 640;
        public static int height => 960;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static Vector3 position;
        internal static bool down, held, up;
        internal static string keyUp;
        public static Vector3 mousePosition => position;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyUp(string name) => string.Equals(keyUp, name, StringComparison.OrdinalIgnoreCase);
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString());
        internal static void EndFrame() { down = up = false; keyUp = null; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogError(object message) => Host.Print("ERROR " + message);
        public static void LogException(Exception e) => Host.Print("EXCEPTION " + e);
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    // Device storage: kept in a file in the working directory, so a second start reads it.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(FileName))
                foreach (string[] p in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                {
                    string v = Uri.UnescapeDataString(p[2]);
                    values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                }
            return values;
        }

        static void Set(string key, object value)
        {
            // Each set rewrites the whole file at once, where Unity writes preferences to disk at
            // Save or on quitting.
            Values()[key] = value;
            File.WriteAllLines(FileName, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        static T Get<T>(string key, T defaultValue) => Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void DeleteAll()
        {
            Values().Clear();
            File.Delete(FileName);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Texture : Object
    {
        public int width = 100, height = 100;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Font : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
    }
    public class TextAsset : Object
    {
        public string text = "";
    }

    public enum TextAlignment { Left, Center, Right }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public float characterSize = 1;
        public TextAlignment alignment;
        public TextAnchor anchor;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    // Physics is plain: nothing is simulated; bodies keep what the scripts set.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        public Vector3 force;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 f) => force += f;
        public void AddRelativeForce(float x, float y, float z) => force += transform.rotation * new Vector3(x, y, z);
        public void MovePosition(Vector3 p) => transform.position = p;
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class FixedJoint : Component
    {
        public float breakTorque = float.PositiveInfinity;
        public Rigidbody connectedBody;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static Collider nextHit;
        // Hits come from the host: the next raycast returns the collider it named.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            // The ray and the distance are ignored.
            hit = new RaycastHit { collider = nextHit };
            nextHit = null;
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public float fieldOfView = 60;
        /// <summary>
        /// Does not check that the camera is enabled, unlike Unity, which gives the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null);

        Vector3 Direction(Vector3 screen)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            return new Vector3((screen.x / Screen.width * 2 - 1) * tan * aspect, (screen.y / Screen.height * 2 - 1) * tan, 1);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (Direction(p) * p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * Direction(p));
    }
}

namespace UnityEngine.iOS
{
    public sealed class Device { }
}
