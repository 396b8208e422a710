// Stand-in for the Unity engine: Debug, Application, PlayerPrefs (in memory), Resources (what the
// example or a test registered), Screen, SystemInfo, Input (state that the example or a test sets),
// Physics.Raycast against BoxColliders, and the plain components (Camera, Renderer, textures).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public enum SystemLanguage
    {
        Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        /// <summary>
        /// This is settable here and stays at LocalAreaNetwork unless set. Unity's property is
        /// read-only and reports the device's network state.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>True once the game asked to quit.</summary>
        public static bool HasQuit { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "zh": return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit()
        {
            // Only sets HasQuit; Unity's Quit shuts the running player down.
            HasQuit = true;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Values live only in this dictionary for the life of the process, so Save does nothing
        /// and nothing survives a restart. Unity writes them to persistent storage.
        /// </summary>
        public static void Save() { }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>Prefabs are engine assets: the example or a test registers what a path gives.</summary>
        public static void Register(string path, Object asset)
        {
            registered[path] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only assets passed to Register are found, by exact path; Unity loads from the
            // project's Resources folders.
            return registered.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3
    }

    public enum DeviceOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, F = 102
    }

    /// <summary>No device: the example or a test sets buttons, axes and keys.</summary>
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> down = new HashSet<string>();
        private static readonly HashSet<string> up = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<string> released = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;

        /// <summary>The button (or key name) goes down at the next frame and stays held until released.</summary>
        public static void PressButton(string buttonName) { pressed.Add(buttonName); }
        public static void ReleaseButton(string buttonName) { released.Add(buttonName); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (string name in pressed)
            {
                down.Add(name);
                held.Add(name);
            }
            foreach (string name in released)
            {
                if (held.Remove(name))
                {
                    up.Add(name);
                }
            }
            pressed.Clear();
            released.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            pressed.Clear();
            released.Clear();
            axes.Clear();
        }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        /// <summary>
        /// Gives the set value at once, or 0 for a name never set. Unity smooths keyboard axes and
        /// throws for an axis that is not defined.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A world-axis box around the transform's position, scaled by its lossy scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled, active BoxCollider that the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (box.enabled && Intersect(ray, box, out float distance, out Vector3 normal) && distance <= maxDistance && distance < best)
                    {
                        best = distance;
                        hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.GetPoint(distance), normal = normal };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Intersect(Ray ray, BoxCollider box, out float distance, out Vector3 normal)
        {
            // The box is axis-aligned in world space: rotation moves its center but does not turn
            // the box. Unity's BoxCollider rotates with its transform.
            Vector3 center = box.transform.TransformPoint(box.center);
            Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) / 2;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] dir = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
            float[] max = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
            float near = 0, far = float.MaxValue;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1E-08f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        distance = 0;
                        normal = Vector3.zero;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = Math.Min(far, t2);
            }
            // A ray that starts inside the box keeps near at 0, so it counts as a hit at distance
            // 0 with a zero normal. Unity's raycasts do not detect a collider that contains the
            // origin.
            distance = near;
            float[] n = new float[3];
            if (axis >= 0)
            {
                n[axis] = dir[axis] > 0 ? -1 : 1;
            }
            normal = new Vector3(n[0], n[1], n[2]);
            return near <= far;
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Returns the same shared Material on every read; Unity's material getter gives the
        /// renderer its own copy on first use.
        /// </summary>
        public Material material { get; set; } = new Material();
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored and not kept, unlike Unity.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
        /// <summary>No font here: a fixed width per character.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            return new Vector2((content.text ?? "").Length * 10, 20);
        }
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
    }
}
