// Stand-in for the Unity engine (namespace UnityEngine): a plain replacement with the members that
// the game's scripts call, and Engine, through which a host runs frames. It renders nothing; what a
// device or service would do (quit, open a page, load a scene, play a sound, report to the
// leaderboard) is printed as one console line.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public enum Space { World }
    public enum ForceMode { Impulse }
    public enum TextureFormat { RGB24 }
    public enum KeyCode { Escape }

    /// <summary>The host's part: one frame (Awake and OnEnable, Start, Update, physics, coroutines), or
    /// the unloading of every object.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Component> components = new();

        /// <summary>
        /// Unity runs physics and its trigger messages before Update; here Update comes first, then
        /// the physics step, then coroutines.
        /// </summary>
        public static void Frame()
        {
            Input.NextFrame();
            foreach (var b in Live()) if (b.Alive && !b.awoken) { b.awoken = true; b.Send("Awake"); b.Send("OnEnable"); }
            foreach (var b in Live()) if (b.Alive && !b.started) { b.started = true; b.Send("Start"); }
            foreach (var b in Live()) if (b.Alive) b.Send("Update");
            Physics.Step();
            foreach (var b in Live()) if (b.Alive) b.StepCoroutines();
        }

        public static void UnloadAll()
        {
            foreach (var g in objects.ToArray()) Object.Destroy(g);
        }

        static MonoBehaviour[] Live() => components.OfType<MonoBehaviour>().Where(b => b.Alive).ToArray();
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destruction here takes effect at once and sends only OnDisable; Unity delays it to the
        /// end of the frame and also calls OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o == null) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.Alive) b.Send("OnDisable");
                c.gameObject.components.Remove(c);
                Engine.components.Remove(c);
            }
            else if (o is GameObject g)
            {
                foreach (var k in g.components.ToArray()) Destroy(k);
                Engine.objects.Remove(g);
            }
            o.destroyed = true;
        }

        public static void DestroyObject(Object o) => Destroy(o);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Any string is accepted here; Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        /// <summary>
        /// Unity runs Awake and OnEnable inside AddComponent on an active object; here they wait
        /// for the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (!value) SendMessage("OnDisable");
            activeSelf = value;
            if (value) SendMessage("OnEnable");
        }

        public void SendMessage(string message, params object[] args)
        {
            foreach (var c in components.ToArray()) if (c is not MonoBehaviour b || b.awoken) c.Send(message, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        internal bool Alive => !destroyed && gameObject.activeSelf;

        internal void Send(string message, params object[] args)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(this, args);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        readonly List<IEnumerator> routines = new();

        /// <summary>
        /// Every yielded value, WaitForEndOfFrame included, waits for the next frame's step, and
        /// nothing is returned. Unity returns a Coroutine and resumes after WaitForEndOfFrame late
        /// in the same frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        internal void StepCoroutines()
        {
            foreach (var r in routines.ToArray()) if (!r.MoveNext()) routines.Remove(r);
        }
    }

    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new(1, 1, 1);
        public void Translate(float x, float y, float z, Space space) => position += new Vector3(x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        /// <summary>
        /// Any index but 0 or 1 reads z here; Unity throws for an index outside 0 to 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new(1, 1, 1);
        public static Color black => new(0, 0, 0);
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        public static Color operator *(Color x, Color y) => new(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
        public static Color operator /(Color x, float f) => new(x.r / f, x.g / f, x.b / f, x.a / f);
        public static bool operator ==(Color x, Color y) =>
            (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Collider collider; }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int v) => new() { value = v };
        public static implicit operator int(LayerMask m) => m.value;
    }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }
    /// <summary>
    /// A fixed 1/60 s, whereas Unity gives the time the last frame really took.
    /// </summary>
    public static class Time { public static float deltaTime => 1f / 60; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    /// <summary>
    /// A fixed portrait size; Unity reports the real screen or window.
    /// </summary>
    public static class Screen { public static int width = 414, height = 736; }

    /// <summary>The host sets the pointer (mousePosition, mouseHeld) and the key pressed in a frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static bool mouseHeld;
        public static string key = "";
        static bool wasHeld, down, up;

        internal static void NextFrame()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }

        public static bool GetMouseButtonDown(int button) => down;
        /// <summary>
        /// The button number is ignored, so every button reads as the one pointer; Unity tracks
        /// each button.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetKeyDown(string name) => key == name;
        public static bool GetKeyDown(KeyCode code) => key == code.ToString().ToLower();
    }

    public static class Application
    {
        public static int targetFrameRate, loadedLevel;
        public static bool isEditor;
        public static string dataPath = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        public static void Quit() => Console.WriteLine("Application.Quit");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

        public static void LoadLevel(int level)
        {
            loadedLevel = level;
            Console.WriteLine("Application.LoadLevel " + level);
        }

        /// <summary>
        /// Written at once as a blank PNG; Unity writes the rendered frame, and only after the
        /// frame ends.
        /// </summary>
        public static void CaptureScreenshot(string file, int superSize)
        {
            File.WriteAllBytes(file, new Texture2D(Screen.width * superSize, Screen.height * superSize, TextureFormat.RGB24, false).EncodeToPNG());
            Console.WriteLine("Application.CaptureScreenshot " + file);
        }
    }

    /// <summary>Kept in memory; Save writes the file that the host opened, and Open reads it back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new();
        static string file;

        public static void Open(string path)
        {
            file = path;
            prefs.Clear();
            if (File.Exists(path)) foreach (var kv in File.ReadAllLines(path).Select(l => l.Split('\t', 2))) prefs[kv[0]] = kv[1];
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? int.Parse(v) : 0;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString();
        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new();

        /// <summary>
        /// Looks for a .mat or .png file on disk. A material found here has no properties, so its
        /// color reads white, unlike the asset Unity would load.
        /// </summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var o)) return o;
            string file = Path.Combine(Application.dataPath, "Resources", path), name = Path.GetFileName(path);
            if (File.Exists(file + ".mat")) o = new Material(null) { name = name };
            else if (File.Exists(file + ".png")) o = new Texture2D(0, 0, TextureFormat.RGB24, false) { name = name };
            return loaded[path] = o;
        }
    }

    /// <summary>The leaderboard and sign-in service's stand-in: prints each report and answers success.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"Social.ReportScore {score} to {board}");
            callback(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Console.WriteLine($"Social.ReportProgress {achievement} {progress}");
            callback(true);
        }

        public static void ShowAchievementsUI() => Console.WriteLine("Social.ShowAchievementsUI");
        public static void ShowLeaderboardUI() => Console.WriteLine("Social.ShowLeaderboardUI");
    }

    /// <summary>Orthographic, looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        Vector3 Half => new(orthographicSize * Screen.width / Screen.height, orthographicSize, 1);

        public Vector3 ViewportToWorldPoint(Vector3 v) =>
            transform.position + Vector3.Scale(new Vector3(2 * v.x - 1, 2 * v.y - 1, 0), Half) + new Vector3(0, 0, v.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new((d.x / Half.x + 1) / 2 * Screen.width, (d.y / Half.y + 1) / 2 * Screen.height, d.z);
        }

        public Ray ScreenPointToRay(Vector3 s) =>
            new(ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, 0)), new Vector3(0, 0, 1));
    }

    public class Collider : Component { public bool isTrigger; }

    public class BoxCollider : Collider
    {
        public Vector3 size = new(1, 1, 1);

        internal (Vector3 lo, Vector3 hi) Bounds()
        {
            var half = Vector3.Scale(size, transform.localScale) * 0.5f;
            return (transform.position - half, transform.position + half);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1, drag;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (1 / mass);
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new();

        static BoxCollider[] Boxes() => Engine.components.OfType<BoxCollider>().Where(b => b.Alive).ToArray();

        /// <summary>The nearest non-trigger box that the ray meets (slab test).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var box in Boxes().Where(b => !b.isTrigger))
            {
                var (lo, hi) = box.Bounds();
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (d == 0) { if (o < lo[i] || o > hi[i]) far = float.MinValue; continue; }
                    float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && far >= 0 && near < best) { best = near; hit.collider = box; }
            }
            return hit.collider != null;
        }

        /// <summary>Moves each Rigidbody by its velocity, slowed by drag, then sends trigger enter and exit.</summary>
        internal static void Step()
        {
            foreach (var r in Engine.components.OfType<Rigidbody>().Where(r => r.Alive))
            {
                r.velocity = r.velocity * Math.Max(0, 1 - r.drag * Time.deltaTime);
                r.transform.position += r.velocity * Time.deltaTime;
            }
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            // Here any overlapping pair that includes a trigger gets messages. Unity also needs a
            // Rigidbody on one of the two, and sends OnTriggerStay as well.
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var p in now.Except(touching)) Touch("OnTriggerEnter", p);
            foreach (var p in touching.Except(now)) Touch("OnTriggerExit", p);
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var (alo, ahi) = a.Bounds();
            var (blo, bhi) = b.Bounds();
            for (int i = 0; i < 3; i++) if (ahi[i] < blo[i] || bhi[i] < alo[i]) return false;
            return true;
        }

        static void Touch(string message, (BoxCollider a, BoxCollider b) p)
        {
            p.a.gameObject.SendMessage(message, p.b);
            p.b.gameObject.SendMessage(message, p.a);
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material own;

        /// <summary>A copy of the shared material, made on first read.</summary>
        public Material material => own ??= sharedMaterial = new Material(sharedMaterial);
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new();

        public Material(Material source)
        {
            if (source is null) return;
            name = source.name;
            properties = new(source.properties);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => properties[property] = value;
        public Color GetColor(string property) => properties.TryGetValue(property, out var v) ? (Color)v : Color.white;
        public void SetTexture(string property, Texture value) => properties[property] = value;
        public Texture GetTexture(string property) => properties.GetValueOrDefault(property) as Texture;
        public void SetTextureOffset(string property, Vector2 value) => properties[property + "_ST"] = value;
        public Vector2 GetTextureOffset(string property) => properties.TryGetValue(property + "_ST", out var v) ? (Vector2)v : default;
    }

    public class Texture : Object { public int width, height; }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        /// <summary>Nothing is rendered, so the screen read is blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var deflated = new MemoryStream();
            using (var z = new ZLibStream(deflated, CompressionLevel.Fastest)) z.Write(new byte[(width * 3 + 1) * height]);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", deflated.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = ~0u;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
            png.Write(b);
        }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true once set; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("AudioSource.Play " + name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Shadow : Component { public Color effectColor; }
}
