// Stand-in for the Unity engine (UnityEngine): maths, time, input, the device and the services the
// scripts call. Nothing is drawn or heard; the camera looks along +z at one world unit a pixel.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static KeyCode? key;
        internal static bool pressed;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode code) => key == code;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && pressed;
    }

    public static class GUI
    {
        // GUI's y counts from the top of the screen.
        public static bool Button(Rect position, string text) =>
            Input.pressed && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting; nothing closes here, unlike a Unity player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
        /// <summary>
        /// Fixed at 1080 by 1920 whatever the orientation is set to, whereas Unity reports the real
        /// screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for one run only; Unity's PlayerPrefs last between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var found) ? found : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Keeps the playing position as the frames pass; nothing is heard.
    public class AudioSource : Behaviour
    {
        AudioClip current;
        public AudioClip clip
        {
            get => current;
            set { if (value != current) time = 0; current = value; }
        }
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0; }
        internal void Advance(float deltaTime) { if (isPlaying && (time += deltaTime) >= clip.length) Stop(); }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collider2D : Component { }

    public static class Physics
    {
        // The nearest active box ahead of the ray that holds its start point.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Tests only BoxColliders, without rotation or scale, and never reads ray.direction;
            // Unity casts along the direction against every 3D collider.
            var box = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>())
                .Select(b => (b, c: b.transform.position + b.center))
                .Where(h => Math.Abs(ray.origin.x - h.c.x) <= h.b.size.x / 2 && Math.Abs(ray.origin.y - h.c.y) <= h.b.size.y / 2
                    && h.c.z + h.b.size.z / 2 >= ray.origin.z)
                .OrderBy(h => h.c.z).Select(h => h.b).FirstOrDefault();
            hitInfo = new RaycastHit { transform = box?.transform };
            return box != null;
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam, pivot, rotation and scale and always returns true, whereas Unity
            // returns false when the point misses the rectangle's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    // There is no Java here: the call goes to the public static method of the C# class that has
    // the Java class's full name, as a stand-in for an Android plug-in.
    public class AndroidJavaClass
    {
        readonly Type type;
        public AndroidJavaClass(string className) =>
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
    }
}
