// Stand-in for UnityEngine's rendering, sound and physics components: they hold their state; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// The format and mipmap arguments are ignored in this stub. Unity creates the texture in
        /// that format, with or without mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>Takes PNG or JPEG bytes: the size is read from the header; the pixels are not decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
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
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public int renderQueue = 2000;
        readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();

        public Material() { }

        /// <summary>
        /// The shader argument is ignored in this stub, while Unity builds the material on that
        /// shader.
        /// </summary>
        public Material(Shader shader) { }

        /// <summary>
        /// Copies only mainTexture and renderQueue, so colours set with SetColor are not carried
        /// over. Unity copies all of the source material's properties.
        /// </summary>
        public Material(Material source)
        {
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }

        public Color GetColor(string n) { return mColors.TryGetValue(n, out Color c) ? c : Color.white; }
        public void SetColor(string n, Color c) { mColors[n] = c; }
    }

    public class Renderer : Component
    {
        Material mShared = new Material();
        Material mInstance;
        public string sortingLayerName = "Default";

        /// <summary>Reading material makes a per-object copy, as Unity does.</summary>
        public Material material
        {
            get { if (mInstance == null) mInstance = new Material(mShared); return mInstance; }
        }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Sound is a device: nothing is played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }
}
