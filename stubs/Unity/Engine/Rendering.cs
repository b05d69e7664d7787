// Stand-in for UnityEngine's rendering, sound and physics components: they hold their state; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB4 = 31, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        public byte[] mData;

        public Texture2D() { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }

        /// <summary>Takes PNG or JPEG bytes: the size is read from the header; the pixels are not decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            mData = data;
            if (data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) break;
                    int marker = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC2)
                    {
                        height = data[i + 5] << 8 | data[i + 6];
                        width = data[i + 7] << 8 | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
                return true;
            }
            return false;
        }

        public void Apply() { }

        public byte[] EncodeToPNG() { return mData; }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public int renderQueue = 2000;
        readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
            renderQueue = source.renderQueue;
        }

        public Color GetColor(string n) { return mColors.TryGetValue(n, out Color c) ? c : Color.white; }
        public void SetColor(string n, Color c) { mColors[n] = c; }
        public float GetFloat(string n) { return mFloats.TryGetValue(n, out float f) ? f : 0; }
        public void SetFloat(string n, float f) { mFloats[n] = f; }
        public Texture GetTexture(string n) { return mTextures.TryGetValue(n, out Texture t) ? t : null; }
        public void SetTexture(string n, Texture t) { mTextures[n] = t; if (n == "_MainTex") mainTexture = t; }
        public bool HasProperty(string n) { return true; }
    }

    public class Renderer : Component
    {
        Material mShared = new Material();
        Material mInstance;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>Reading material makes a per-object copy, as Unity does.</summary>
        public Material material
        {
            get { if (mInstance == null) mInstance = new Material(mShared); return mInstance; }
            set { mInstance = value; }
        }

        public Material sharedMaterial
        {
            get { return mInstance ?? mShared; }
            set { mShared = value; mInstance = null; }
        }

        public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main;
        public float orthographicSize = 1;
        public bool orthographic = true;
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Sound is a device: calls are recorded, nothing is played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;
        public bool playOnAwake;
        public bool isPlaying;
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public void Play() { isPlaying = true; Played.Add(clip); }
        public void PlayOneShot(AudioClip c) { Played.Add(c); }
        public void PlayOneShot(AudioClip c, float v) { Played.Add(c); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }
}
