// Stand-in for the engine's built-in components and assets: renderers, sprites and textures
// (blank placeholders), camera, colliders, particles, audio (plays for the clip's length),
// canvas, and the Animator, whose clips' events the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>A blank image of the asked size; screen captures give blank pixels.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Reads nothing, and Apply does nothing, so a capture stays blank; in Unity ReadPixels
        /// copies from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        /// <summary>
        /// Ignores the quality and returns PNG bytes, where Unity returns JPG data.
        /// </summary>
        public byte[] EncodeToJPG(int quality = 75) => EncodeToPNG();

        /// <summary>A valid PNG of the texture's size, all pixels black.</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width), h = Math.Max(1, height);
            var raw = new byte[h * (w * 3 + 1)];
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, w); WriteInt(header, 4, h);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; WriteInt(len, 0, data.Length); s.Write(len, 0, 4);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            var c = new byte[4]; WriteInt(c, 0, (int)~crc); s.Write(c, 0, 4);
        }
    }

    /// <summary>A blank named placeholder for art.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        /// <summary>
        /// The pivot is ignored, so the bounds are always centred on the origin; in Unity a
        /// sprite's bounds are offset by its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>
        /// True for any enabled renderer on an active object, whereas Unity's isVisible depends on
        /// whether a camera renders it.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, sprite != null ? sprite.bounds.size : Vector3.one));
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

        /// <summary>
        /// Treats the camera as orthographic and unrotated and returns the given z unchanged; Unity
        /// also handles rotation and perspective and measures z from the camera. Example: on a
        /// 1920x1080 screen with size 5 and the camera at the origin, the point (1920, 1080) gives
        /// about (8.89, 5).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Emits nothing.
        /// </summary>
        public void Play() { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; } = 1f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / Math.Max(1, frequency) };
    }

    /// <summary>Plays nothing aloud; a clip counts as playing for its length.</summary>
    public class AudioSource : Behaviour
    {
        float _endTime = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        /// <summary>
        /// Only stored: nothing in this stub starts playback on awake, unlike Unity.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => clip != null && (loop ? _endTime > float.NegativeInfinity : Time.time < _endTime);
        public void Play() => _endTime = clip == null ? float.NegativeInfinity : Time.time + clip.length / Math.Max(0.01f, Math.Abs(pitch));
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    /// <summary>
    /// A clip's animation events are registered by the host per trigger (or "" for the entry
    /// state) and sent to the object's scripts after their delays; an entry
    /// "Child.localScale=x,y,z" is where a clip's curve leaves a child's scale.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, List<KeyValuePair<float, string>>> _clipEvents = new Dictionary<string, List<KeyValuePair<float, string>>>();
        [NonSerialized] List<KeyValuePair<float, string>> _pending = new List<KeyValuePair<float, string>>();

        internal void AddClipEvent(string trigger, float delay, string method)
        {
            if (!_clipEvents.TryGetValue(trigger, out var list)) _clipEvents[trigger] = list = new List<KeyValuePair<float, string>>();
            list.Add(new KeyValuePair<float, string>(delay, method));
        }

        void Enter(string state)
        {
            if (!_clipEvents.TryGetValue(state, out var events)) return;
            _pending.Clear();
            foreach (var e in events) _pending.Add(new KeyValuePair<float, string>(Time.time + e.Key, e.Value));
        }

        void OnEnable() => Enter("");

        public void SetTrigger(string name) => Enter(name);
        /// <summary>
        /// Sets no parameter as Unity does; instead it enters the events registered for the name
        /// joined to the value, such as "Run=True".
        /// </summary>
        public void SetBool(string name, bool value) => Enter(name + "=" + value);

        internal override void EngineUpdate()
        {
            foreach (var e in _pending.Where(p => p.Key <= Time.time).OrderBy(p => p.Key).ToList())
            {
                _pending.Remove(e);
                var curve = e.Value.Split('.', '=');
                if (curve.Length == 3)
                {
                    var xyz = curve[2].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    transform.Find(curve[0]).localScale = new Vector3(xyz[0], xyz[1], xyz[2]);
                }
                else gameObject.SendMessage(e.Value, null, SendMessageOptions.DontRequireReceiver);
                if (!isActiveAndEnabled) break;
            }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Profiler
    {
        /// <summary>
        /// Both return the managed heap size from the garbage collector, where Unity reports the
        /// engine's own reserved and allocated memory.
        /// </summary>
        public static long GetTotalReservedMemory() => GC.GetTotalMemory(false);
        public static long GetTotalAllocatedMemory() => GC.GetTotalMemory(false);
    }
}
