// Stand-in for the Unity engine, written for this project: time, screen, cameras, renderers, raycasts,
// layers, logging, application, keys, attributes and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Simulated time: one frame is 1/30 s, so runs are repeatable.</summary>
    public static class Time
    {
        const float FrameLength = 1f / 30f;
        static double clock, realClock;  // added up in double, so long runs do not drift
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)clock; } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)realClock; } }
        internal static void Advance()
        {
            frameCount++;
            realClock += 1.0 / 30.0;
            deltaTime = FrameLength * timeScale;
            clock += timeScale / 30.0;
        }
        internal static void Reset() { deltaTime = 0f; clock = 0; frameCount = 0; realClock = 0; timeScale = 1f; }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c;
                return null;
            }
        }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        /// <summary>(0,0) bottom left to (1,1) top right; z is the depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            if (Math.Abs(h) < 1e-6f) h = 1e-6f;
            return new Vector3(0.5f + local.x / (h * aspect) * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
        }
        public Ray ViewportPointToRay(Vector3 v)
        {
            float sx = (v.x - 0.5f) * 2f, sy = (v.y - 0.5f) * 2f;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, 0f), transform.forward);
            float h = HalfHeight(1f);
            return new Ray(transform.position, transform.rotation * new Vector3(sx * h * aspect, sy * h, 1f));
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height, 0f)); }
    }

    /// <summary>Draws nothing: models and art are blank placeholders. Its bounds are the object's
    /// position and scale.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public static class Physics
    {
        /// <summary>The nearest active renderer's box that the ray meets.</summary>
        const int DefaultRaycastLayers = ~(1 << 2);  // all but "Ignore Raycast"
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                float d;
                if (!r.enabled || (layerMask & (1 << r.gameObject.layer)) == 0 || !r.bounds.IntersectRay(ray, out d) || d > maxDistance) continue;
                if (hit && d >= hitInfo.distance) continue;
                hit = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = -ray.direction, transform = r.transform };
            }
            return hit;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI", "PlayerRobot", "AI", "Ground" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception e)
        {
            EngineLoop.Errors.Add(e.ToString());
            Console.Error.WriteLine("[Exception] " + e);
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>The game runs as its users run it: on an Android phone.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string loadedLevelName { get { return EngineLoop.loadedLevel; } }
        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes and the
        /// scene view of that name is built.</summary>
        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        /// <summary>The player's key presses: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { pending.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void BeginFrame() { down.Clear(); down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pending.Clear(); down.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>A sound: no audio here, its name stands for it.</summary>
    public class AudioClip : Object { }

    /// <summary>Plays nothing: each sound it plays is written to the log by name.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Debug.Log("[Sound] " + clip.name); }
    }
}
