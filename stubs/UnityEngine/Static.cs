// Stand-in for the Unity engine: time, log, application and scenes, prefs, resources, input, screen and physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            // Grows by the frame time the host passes, not by the wall clock as in Unity.
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = timeSinceLevelLoad = realtimeSinceStartup = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Output(message?.ToString() ?? "Null");
        public static void LogError(object message) => Host.Output("Error: " + message);
        /// <summary>Draws nothing outside an editor.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        /// <summary>Pauses nothing outside an editor.</summary>
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.RequestScene(name);
        public static AsyncOperation LoadLevelAsync(string name) { Host.RequestScene(name); return new AsyncOperation(); }
        /// <summary>
        /// Only logs the URL here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>The plain file the prefs are kept in (set by the host; none keeps them in memory).</summary>
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                values = new Dictionary<string, object>();
                if (path == null || !File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string v = Uri.UnescapeDataString(p[2]), k = Uri.UnescapeDataString(p[1]);
                    values[k] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                }
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key, StringComparer.Ordinal);

        /// <summary>
        /// Every change is written to the file at once here; Unity keeps prefs in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
                + Uri.EscapeDataString(p.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.LoadResource(path);
        /// <summary>Every scene object's components of that type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
            => Host.objects.ToArray().SelectMany(g => g.comps.OfType<T>()).ToArray();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static bool mouseDownNow, mouseUpNow, mouseHeld;
        internal static Vector3 mousePositionNow;
        public static Vector3 mousePosition => mousePositionNow;
        /// <summary>
        /// Only button 0 can ever report pressed here; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDownNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUpNow;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
            => Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest collider along the ray, triggers included.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            if (ray.direction == Vector3.zero) return false;
            foreach (Collider c in Lists.Colliders())
            {
                float t = Hit(c, ray);
                if (t >= 0 && t <= best) { best = t; hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(t), distance = t }; }
            }
            return hitInfo.collider != null;
        }

        static float Hit(Collider c, Ray ray)
        {
            if (c is SphereCollider s)
            {
                Vector3 o = ray.origin - s.transform.TransformPoint(s.center);
                float r = Radius(s), b = Vector3.Dot(o, ray.direction), q = o.sqrMagnitude - r * r, disc = b * b - q;
                if (disc < 0) return -1;
                float t = -b - Mathf.Sqrt(disc);
                // An origin inside the sphere counts as a hit at distance 0 here; Unity's raycasts
                // do not detect colliders their origin is inside.
                return t >= 0 ? t : (q <= 0 ? 0 : -1);
            }
            if (c is BoxCollider box)
            {
                Vector3 scale = box.transform.lossyScale;
                if (scale.x == 0 || scale.y == 0 || scale.z == 0) return -1;
                Vector3 lo = box.transform.InverseTransformPoint(ray.origin) - box.center;
                Vector3 ld = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - lo;
                float tmin = 0, tmax = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float half = box.size[i] / 2;
                    if (Math.Abs(ld[i]) < 1e-8f) { if (Math.Abs(lo[i]) > half) return -1; continue; }
                    float t1 = (-half - lo[i]) / ld[i], t2 = (half - lo[i]) / ld[i];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                }
                // Because tmin starts at 0, an origin inside the box also gives a hit at distance
                // 0, unlike Unity.
                return tmin <= tmax ? tmin : -1;
            }
            // Colliders other than spheres and boxes are never hit here, unlike Unity.
            return -1;
        }

        static float Radius(SphereCollider s)
        {
            Vector3 l = s.transform.lossyScale;
            return s.radius * Math.Max(Math.Abs(l.x), Math.Max(Math.Abs(l.y), Math.Abs(l.z)));
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is SphereCollider) (a, b) = (b, a);
            // Two boxes never count as overlapping here, unlike Unity.
            if (!(a is SphereCollider s)) return false;
            Vector3 c = s.transform.TransformPoint(s.center);
            float r = Radius(s);
            if (b is SphereCollider o) return Vector3.Distance(c, o.transform.TransformPoint(o.center)) <= r + Radius(o);
            BoxCollider box = (BoxCollider)b;
            Vector3 l = box.transform.InverseTransformPoint(c) - box.center, near = l;
            for (int i = 0; i < 3; i++) near[i] = Mathf.Clamp(l[i], -box.size[i] / 2, box.size[i] / 2);
            return Vector3.Distance(box.transform.TransformPoint(near + box.center), c) <= r;
        }

        /// <summary>Moves every rigidbody by its velocity in short steps and sends OnTriggerEnter or OnCollisionEnter to both objects when a moving collider meets another.</summary>
        internal static void StepBodies(float dt, HashSet<(Collider, Collider)> touching)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody>();
            if (bodies.Length == 0) return;
            var all = Lists.Colliders();
            touching.RemoveWhere(p => !p.Item1 || !p.Item2 || !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy || !Overlap(p.Item1, p.Item2));
            foreach (Rigidbody body in bodies)
            {
                // Velocity alone moves the body: no gravity or drag is applied and bodies are not
                // pushed apart on contact, unlike Unity's rigidbodies.
                Vector3 move = body.velocity * dt;
                int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / 0.2f));
                for (int i = 0; i < steps && body && body.gameObject.activeInHierarchy; i++)
                {
                    body.transform.position += move / steps;
                    foreach (Collider mine in body.GetComponentsInChildren<Collider>())
                        foreach (Collider other in all)
                        {
                            if (!mine || !other || other.attachedRigidbody == body || !other.gameObject.activeInHierarchy || !mine.gameObject.activeInHierarchy) continue;
                            var key = mine.GetInstanceID() < other.GetInstanceID() ? (mine, other) : (other, mine);
                            if (touching.Contains(key) || !Overlap(mine, other)) continue;
                            touching.Add(key);
                            bool trigger = mine.isTrigger || other.isTrigger;
                            Host.SendTouch(mine.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision { collider = other });
                            Host.SendTouch(other.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)mine : new Collision { collider = mine });
                        }
                }
            }
        }
    }
}
