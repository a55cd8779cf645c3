// Stand-in for UnityEngine's Renderer kinds, Material, Shader, Texture2D, Sprite, RenderSettings and Projector (headless engine stand-in: state holders, nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        // Materials this renderer instanced itself (renderer.material): a clone instances its own again.
        [NonSerialized] HashSet<Material> m_Owned;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// True whenever the renderer is enabled and its object is active, unlike Unity, where
        /// isVisible means that some camera currently sees the renderer.
        /// </summary>
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

        /// <summary>This renderer's own copy of its first material, made on first access, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                return Instance(0);
            }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[m_Materials.Length];
                for (int i = 0; i < result.Length; i++) result[i] = Instance(i);
                return result;
            }
        }

        Material Instance(int i)
        {
            if (m_Owned == null) m_Owned = new HashSet<Material>();
            Material m = m_Materials[i];
            if (m != null && m_Owned.Contains(m)) return m;
            var copy = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material (Instance)" };
            m_Materials[i] = copy;
            m_Owned.Add(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        Material() { }
        public Material(Shader shader) { name = shader != null ? shader.name : "New Material"; }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        // Unset colours read white (the shaders' usual default); unset offsets read zero; nothing reads floats back.
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { return m_Colors.TryGetValue(name, out Color c) ? c : Color.white; }
        /// <summary>
        /// The value is dropped here, unlike Unity's Material, which stores it for the shader.
        /// </summary>
        public void SetFloat(string name, float value) { }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return m_Offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
    }

    public sealed class Shader : Object
    {

        Shader() { }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
    }

    /// <summary>Pixels kept as 8-bit RGBA whatever the format asked for.</summary>
    public sealed class Texture2D : Texture
    {
        Color32[] m_Pixels;

        Texture2D() { }
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Format and mipmap are ignored, so no mip levels are made, unlike Unity, which builds a
        /// mip chain when mipmap is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        Color32[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color32[Math.Max(0, m_Width * m_Height)]); } }

        /// <summary>Reads the screen: there is none headless, so the area reads as black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color32[] p = Pixels;
            var black = new Color32(0, 0, 0, 255);
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int dx = destX + x, dy = destY + y;
                    if (dx >= 0 && dy >= 0 && dx < m_Width && dy < m_Height) p[dy * m_Width + dx] = black;
                }
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A real PNG of the texture (8-bit RGB, one zlib-compressed IDAT).</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, m_Width), h = Math.Max(1, m_Height);
            var raw = new byte[h * (1 + 3 * w)];
            if (m_Pixels != null && m_Width > 0 && m_Height > 0)
            {
                for (int y = 0; y < h; y++)
                {
                    int row = y * (1 + 3 * w) + 1;
                    int src = (h - 1 - y) * w; // PNG rows go top down; texture rows bottom up
                    for (int x = 0; x < w; x++)
                    {
                        Color32 c = m_Pixels[src + x];
                        raw[row + 3 * x] = c.r; raw[row + 3 * x + 1] = c.g; raw[row + 3 * x + 2] = c.b;
                    }
                }
            }
            byte[] idat;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
                idat = ms.ToArray();
            }
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)w);
            WriteBE(ihdr, 4, (uint)h);
            ihdr[8] = 8;  // bit depth
            ihdr[9] = 2;  // colour type: RGB
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                Chunk(png, "IHDR", ihdr);
                Chunk(png, "IDAT", idat);
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteBE(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBE(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32.Update(0xFFFFFFFFu, head, 4, 4);
            crc = Crc32.Update(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            WriteBE(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static class Crc32
        {
            static readonly uint[] s_Table = MakeTable();

            static uint[] MakeTable()
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                return t;
            }

            public static uint Update(uint crc, byte[] buf, int offset, int count)
            {
                for (int i = offset; i < offset + count; i++) crc = s_Table[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
                return crc;
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Sprite() { }

        /// <summary>A sprite of that area of the texture; nothing reads the area back, as nothing is drawn.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }

        static RenderSettings() { ResetStandIn(); }

        /// <summary>For Engine.Reset: a new scene's lighting settings.</summary>
        internal static void ResetStandIn()
        {
            fog = false;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        }
    }

    public sealed class Projector : Behaviour
    {
        Material m_Material;
        public Material material
        {
            get { return m_Material != null ? m_Material : (m_Material = new Material((Shader)null) { name = "Projector Material" }); }
            set { m_Material = value; }
        }
    }
}
