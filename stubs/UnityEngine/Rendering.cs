// Stand-in for the engine (UnityEngine): textures, materials, shaders, renderers, meshes, cameras, lights and
// particles. Nothing is drawn: each keeps the values set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        RGB565 = 7,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; }

        /// <summary>No graphics device here: every texture reports native id 0.</summary>
        public int GetNativeTextureID()
        {
            return 0;
        }

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        private byte[] m_Data;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap flag is ignored and no pixel storage is allocated; Unity allocates the
        /// texture's pixels, with a mip chain when mipmap is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            this.format = format;
        }

        public TextureFormat format { get; private set; }

        /// <summary>Keeps the encoded image; reads the size from a PNG or JPEG header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }
            // The bytes are kept even when TryRead fails, and then the size stays as it was; no
            // pixels are decoded, whereas Unity decodes the image into the texture and resizes it
            // to match.
            m_Data = data;
            int w;
            int h;
            if (ImageSize.TryRead(data, out w, out h))
            {
                m_Width = w;
                m_Height = h;
                return true;
            }
            return false;
        }

        /// <summary>The image last loaded into this texture (nothing is drawn here, so no other pixels exist).</summary>
        public byte[] EncodeToPNG()
        {
            // The stored bytes come back unchanged, so a loaded JPEG or GIF stays in that format,
            // and a texture that was never loaded gives null; Unity encodes the texture's current
            // pixels as PNG.
            return m_Data;
        }

        /// <summary>No screen pixels exist here: the texture keeps its content.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Empty here; in Unity, Apply uploads pixel changes, such as those made with SetPixels, to
        /// the graphics device.
        /// </summary>
        public void Apply()
        {
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        public static RenderTexture active { get; set; }

        public bool Create()
        {
            // Reports success without allocating anything; Unity creates the render texture on the
            // graphics device here.
            return true;
        }

        public void Release()
        {
        }
    }

    /// <summary>Reads the pixel size from the header of a PNG, JPEG or GIF image.</summary>
    internal static class ImageSize
    {
        internal static bool TryRead(byte[] d, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 10 && d[0] == (byte)'G' && d[1] == (byte)'I' && d[2] == (byte)'F')
            {
                width = d[6] | (d[7] << 8);
                height = d[8] | (d[9] << 8);
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader(string name)
        {
            this.name = name;
        }

        /// <summary>The shader of that name (one object per name).</summary>
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Shader s;
            // Any name yields a shader here, created the first time it is asked for; Unity's
            // Shader.Find returns null for a name it does not know.
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader(name);
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<string, object> kv in source.m_Properties)
            {
                m_Properties[kv.Key] = kv.Value;
            }
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_Properties[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            object v;
            return m_Properties.TryGetValue(propertyName, out v) ? v as Texture : null;
        }

        public void SetColor(string propertyName, Color color)
        {
            m_Properties[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            object v;
            return m_Properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Properties[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = value == null ? new Material[0] : new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>Like the engine: the first use gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                {
                    return null;
                }
                if (!m_OwnMaterials)
                {
                    MakeOwnMaterials();
                }
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                m_OwnMaterials = true;
            }
        }

        public Material[] materials
        {
            get
            {
                if (!m_OwnMaterials)
                {
                    MakeOwnMaterials();
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                m_OwnMaterials = true;
            }
        }

        private bool m_OwnMaterials;

        private void MakeOwnMaterials()
        {
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                {
                    Material copy = new Material(m_Materials[i]);
                    copy.name = m_Materials[i].name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
            m_OwnMaterials = true;
        }

        public Bounds bounds
        {
            // A box of zero size at the transform position; Unity's Renderer.bounds is the
            // world-space box that encloses the rendered geometry.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class Mesh : Object
    {
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                List<Object> cameras = new List<Object>();
                EngineLoop.CollectSceneObjects(typeof(Camera), true, cameras);
                for (int i = 0; i < cameras.Count; i++)
                {
                    Camera c = (Camera)cameras[i];
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Object> cameras = new List<Object>();
                EngineLoop.CollectSceneObjects(typeof(Camera), true, cameras);
                List<Camera> result = new List<Camera>();
                for (int i = 0; i < cameras.Count; i++)
                {
                    if (((Camera)cameras[i]).enabled)
                    {
                        result.Add((Camera)cameras[i]);
                    }
                }
                return result.ToArray();
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The camera's viewport in pixels (rect scaled by the screen or target texture size).</summary>
        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height == 0f ? 1f : p.width / p.height;
            }
        }

        /// <summary>Screen pixel position (z: distance in front of the camera) of a world point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
            Rect p = pixelRect;
            float nx;
            float ny;
            if (orthographic)
            {
                nx = v.x / (orthographicSize * aspect);
                ny = v.y / orthographicSize;
            }
            else
            {
                float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = v.z == 0f ? 1E-06f : v.z;
                nx = v.x / (z * tan * aspect);
                ny = v.y / (z * tan);
            }
            return new Vector3(p.x + (nx * 0.5f + 0.5f) * p.width, p.y + (ny * 0.5f + 0.5f) * p.height, v.z);
        }

        /// <summary>World point at the screen pixel position, position.z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float nx = p.width == 0f ? 0f : ((position.x - p.x) / p.width - 0.5f) * 2f;
            float ny = p.height == 0f ? 0f : ((position.y - p.y) / p.height - 0.5f) * 2f;
            Vector3 v;
            if (orthographic)
            {
                v = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, position.z);
            }
            else
            {
                float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                v = new Vector3(nx * position.z * tan * aspect, ny * position.z * tan, position.z);
            }
            Transform t = transform;
            return t.position + t.rotation * v;
        }

        /// <summary>The ray from the near plane through the screen pixel position.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
            {
                return new Ray(origin, transform.forward);
            }
            return new Ray(origin, origin - transform.position);
        }
    }

    public sealed class Light : Behaviour
    {
    }

    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;

        public bool isPlaying
        {
            // Stays true after Play until Stop is called, because nothing is simulated; in Unity,
            // a non-looping system stops playing once its particles have finished.
            get { return m_Playing; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        /// <summary>
        /// Empty because no particles exist here; in Unity, Clear removes all live particles.
        /// </summary>
        public void Clear()
        {
        }
    }

    public sealed class GUIStyle
    {
    }
}
