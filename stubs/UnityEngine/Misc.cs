// Stand-in for the Unity engine (UnityEngine): application and scene loading, player prefs, logging,
// cameras and ray casts against box colliders, renderers, particles, and the Android bridge (the
// phone is a device that is not rebuilt: each call is printed with its arguments).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        /// <summary>The machine this runs on; a host may say it plays a phone.</summary>
        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                return lang switch
                {
                    "ko" => SystemLanguage.Korean, "en" => SystemLanguage.English, "ja" => SystemLanguage.Japanese,
                    "zh" => SystemLanguage.Chinese, "fr" => SystemLanguage.French, "de" => SystemLanguage.German,
                    "es" => SystemLanguage.Spanish, _ => SystemLanguage.Unknown
                };
            }
        }

        public static void LoadLevel(string name) => Host.RequestScene(name);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation(name);
            Host.loads.Add(op);
            return op;
        }

        public static void OpenURL(string url) => Host.Print($"[open] {url}");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print($"[log] {message}");
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
        public static Camera[] allCameras =>
            Host.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray();

        /// <summary>Nothing is drawn: the renderer is not rebuilt.</summary>
        public void Render() { }

        /// <summary>A ray from the camera through a screen point (origin bottom-left), perspective.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), half = Screen.height / 2f;
            var local = new Vector3((p.x - Screen.width / 2f) / half * t, (p.y - half) / half * t, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            bool any = false;
            foreach (var box in Host.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled))
                if (box.Intersect(ray, out var d) && d <= maxDistance && (!any || d < hit.distance))
                {
                    any = true;
                    hit = new RaycastHit { collider = box, distance = d, point = ray.origin + ray.direction * d };
                }
            return any;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Slab test in the box's own space (the transform's rotation and scale undone).</summary>
        internal bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            var inv = Quaternion.Inverse(transform.rotation);
            var scale = transform.lossyScale;
            Vector3 Local(Vector3 v) { var r = inv * v; return new Vector3(r.x / scale.x, r.y / scale.y, r.z / scale.z); }
            var o = Local(ray.origin - transform.position) - center;
            var d = Local(ray.direction);
            float near = 0, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
                if (near > far) return false;
            }
            var localHit = new Vector3(o.x + d.x * near, o.y + d.y * near, o.z + d.z * near) + center;
            distance = (transform.TransformPoint(localHit) - ray.origin).magnitude;
            return true;
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material sharedMaterial
        {
            get => sharedMaterials.FirstOrDefault();
            set => sharedMaterials = new[] { value };
        }
        public Material[] materials => sharedMaterials;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public int particleCount { get; private set; }
        public void Play() { isPlaying = true; particleCount = 1; }
        public void Stop() => isPlaying = false;
        public void Clear() => particleCount = 0;
    }

    public class AndroidJavaObject
    {
        readonly string description;
        public AndroidJavaObject(string className, params object[] args)
        {
            description = className;
            Host.Print($"[phone] new {className}({Args(args)})");
        }

        internal AndroidJavaObject(string description, bool quiet) { this.description = description; }

        internal static string Args(object[] args) => string.Join(", ", (args ?? new object[0]).Select(a => a is string s ? $"\"{s}\"" : $"{a}"));

        public void Call(string method, params object[] args) => Host.Print($"[phone] {description}.{method}({Args(args)})");

        public T Call<T>(string method, params object[] args)
        {
            Host.Print($"[phone] {description}.{method}({Args(args)})");
            return Result<T>($"{description}.{method}(...)");
        }

        public T GetStatic<T>(string field)
        {
            Host.Print($"[phone] {description}.{field}");
            return Result<T>($"{description}.{field}");
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            Host.Print($"[phone] {description}.{method}({Args(args)})");
            return Result<T>($"{description}.{method}({Args(args)})");
        }

        /// <summary>The device is not here: a result stands for the value the phone would give.</summary>
        static T Result<T>(string what)
        {
            if (typeof(T) == typeof(string)) return (T)(object)what;
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(what, true);
            return default;
        }

        public override string ToString() => description;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
