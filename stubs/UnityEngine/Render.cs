// Stand-in for Unity's engine (UnityEngine): Camera, and components kept as plain state (nothing is drawn or played):
// renderers, materials, textures, sprites, TextMesh, Light, Animator, Animation, ParticleSystem, audio.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Components here keep only the values set on them, and Camera maps screen points to world
    /// rays and back with one fixed scale and no perspective.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>First enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main =>
            EngineHost.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>Orthographic-like: 100 screen pixels per world unit around the screen centre, along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position + transform.right * ((p.x - Screen.width / 2f) / 100f) + transform.up * ((p.y - Screen.height / 2f) / 100f), transform.forward);
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var d = w - transform.position;
            return new Vector3(Vector3.Dot(d, transform.right) * 100f + Screen.width / 2f, Vector3.Dot(d, transform.up) * 100f + Screen.height / 2f, Vector3.Dot(d, transform.forward));
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material((Shader)null) { name = "Default-Material" } };
        bool instanced;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => shared.FirstOrDefault(); set { shared = new[] { value }; instanced = false; } }
        /// <summary>As Unity: first access gives this renderer its own copies of the shared materials.</summary>
        public Material material { get => materials.FirstOrDefault(); set { shared = new[] { value }; instanced = true; } }
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => m is null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }
        internal override void OnCloned() { instanced = false; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public enum TextureFormat { RGBA32 = 4, DXT1 = 10 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mip-chain flag are dropped, so only the size is kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        /// <summary>Reads the size from a PNG or JPEG header; nothing is decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 8 < data.Length;)
            {
                if (data[i] != 0xFF) { i++; continue; }
                byte m = data[i + 1];
                if (m >= 0xC0 && m <= 0xC3) { height = (data[i + 5] << 8) | data[i + 6]; width = (data[i + 7] << 8) | data[i + 8]; return true; }
                i += 2 + ((data[i + 2] << 8) | data[i + 3]);
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// Pivot and pixelsPerUnit are ignored, whereas a Unity sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Light : Behaviour { }

    public class Animator : Behaviour
    {
        /// <summary>The last state asked to play (nothing is animated).</summary>
        public string playingState { get; private set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playingState = stateName; }
    }

    /// <summary>Legacy animation: the clip asked to play counts as playing until Stop.</summary>
    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Always returns true and accepts any name, while Unity returns false for a clip the
        /// component doesn't have.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
        public bool isPlaying => playing != null;
        public bool IsPlaying(string name) => playing == name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>Nothing is played: a clip counts as playing for its length (or until Stop when looping).</summary>
    public class AudioSource : Behaviour
    {
        double startedAt;
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => playing && clip != null && (loop || EngineHost.time - startedAt < clip.length);
        public void Play() { if (clip == null) return; playing = true; startedAt = EngineHost.time; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
