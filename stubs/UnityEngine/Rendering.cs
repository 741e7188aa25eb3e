// Part of a plain stand-in for the Unity engine (assembly UnityEngine): renderers, meshes, materials,
// shaders, textures (pixels kept in arrays), Graphics/GL, TextMesh and ParticleSystem. Nothing is
// drawn; the state is kept so scripts and tests can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0 }

    public class Renderer : Component
    {
        Material shared;
        bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; ownsMaterial = false; } }

        /// <summary>The renderer's own copy of the shared material, made on first use.</summary>
        public Material material {
            get {
                // The copy keeps the shared material's name, whereas Unity appends " (Instance)"
                // to the name of a renderer's own material.
                if (!ownsMaterial) { shared = shared != null ? new Material(shared) : new Material(Shader.Find("Diffuse")); ownsMaterial = true; }
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }

        internal override void Attached(bool cloned) { ownsMaterial = false; }

        /// <summary>World box of the TextMesh text or the mesh on this object (a point at the position without either).</summary>
        public Bounds bounds {
            get {
                TextMesh text = GetComponent<TextMesh>();
                if (text != null) return text.TextBounds();
                MeshFilter mf = GetComponent<MeshFilter>();
                Vector3[] verts = mf != null && mf.sharedMesh != null ? mf.sharedMesh.vertices : new Vector3[0];
                if (verts.Length == 0) return new Bounds(transform.position, Vector3.zero);
                Vector3 min = transform.TransformPoint(verts[0]), max = min;
                foreach (Vector3 v in verts) { Vector3 w = transform.TransformPoint(v); min = Vector3.Min(min, w); max = Vector3.Max(max, w); }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool ownsMesh;
        public Mesh sharedMesh { get { return shared; } set { shared = value; ownsMesh = false; } }
        /// <summary>The filter's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh {
            get {
                // The copy keeps the name of the shared mesh, whereas Unity appends " Instance" to
                // it.
                if (!ownsMesh) { shared = shared != null ? shared.Copy() : new Mesh(); ownsMesh = true; }
                return shared;
            }
            set { shared = value; ownsMesh = true; }
        }
        internal override void Attached(bool cloned) { ownsMesh = false; }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector2[] uvs = new Vector2[0];

        public Mesh() { name = ""; }
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public Bounds bounds {
            get {
                if (verts.Length == 0) return new Bounds();
                Vector3 min = verts[0], max = verts[0];
                foreach (Vector3 v in verts) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        internal Mesh Copy() { return new Mesh { name = name, verts = verts, uvs = uvs }; }

        /// <summary>Corners only: Plane 10x10 on x/z, Quad 1x1 on x/y, the rest a unit cube.</summary>
        internal static Mesh Primitive(PrimitiveType type)
        {
            Mesh m = new Mesh { name = type.ToString() };
            if (type == PrimitiveType.Plane || type == PrimitiveType.Quad) {
                float h = type == PrimitiveType.Plane ? 5f : 0.5f;
                m.verts = type == PrimitiveType.Plane
                    ? new[] { new Vector3(-h, 0, -h), new Vector3(h, 0, -h), new Vector3(-h, 0, h), new Vector3(h, 0, h) }
                    : new[] { new Vector3(-h, -h, 0), new Vector3(h, -h, 0), new Vector3(-h, h, 0), new Vector3(h, h, 0) };
                m.uvs = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
            } else {
                var v = new List<Vector3>();
                for (int i = 0; i < 8; i++) v.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                m.verts = v.ToArray();
                m.uvs = v.Select(p => new Vector2(p.x + 0.5f, p.y + 0.5f)).ToArray();
            }
            return m;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        Shader() { }
        internal static void Clear() { shaders.Clear(); }
        /// <summary>A named placeholder, the same one for the same name.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            // An unknown name gives a new shader here, so this never returns null; Unity's
            // Shader.Find returns null when no shader has that name.
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        internal Material() { name = ""; }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        internal Color[] pixels;

        internal Texture2D() : this(1, 1, TextureFormat.ARGB32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            name = "";
            Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            w = width; h = height;
            pixels = Enumerable.Repeat(new Color(1, 1, 1, 1), Math.Max(0, width * height)).ToArray();
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)]; }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Copies a pixel block of RenderTexture.active (from its bottom left) to destX, destY.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) {
                    int sx = (int)source.x + x, sy = (int)source.y + y;
                    Color c = rt != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height ? rt.pixels[sy * rt.width + sx] : Color.black;
                    SetPixel(destX + x, destY + y, c);
                }
        }

        /// <summary>Packs the textures into this one in rows (shelves) with padding, growing the atlas
        /// to the smallest power of two (up to maximumAtlasSize) that holds them; returns their rects in 0..1.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            int size = 1;
            Rect[] pixelRects = null;
            while (pixelRects == null) {
                pixelRects = Shelve(textures, padding, size);
                // When nothing fits at maximumAtlasSize, the textures are laid out in one
                // unbounded row without padding, pixels past the atlas edge are dropped by
                // SetPixel, and the returned rects can run past 1; Unity scales the textures down
                // to fit instead.
                if (pixelRects == null && size >= maximumAtlasSize) { size = maximumAtlasSize; pixelRects = Shelve(textures, 0, int.MaxValue); }
                else if (pixelRects == null) size *= 2;
            }
            int aw = size, ah = size;
            Resize(aw, ah);
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.clear;
            var result = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++) {
                Rect r = pixelRects[i];
                for (int y = 0; y < textures[i].height; y++)
                    for (int x = 0; x < textures[i].width; x++) SetPixel((int)r.x + x, (int)r.y + y, textures[i].GetPixel(x, y));
                result[i] = new Rect(r.x / aw, r.y / ah, r.width / aw, r.height / ah);
            }
            return result;
        }

        static Rect[] Shelve(Texture2D[] textures, int padding, int size)
        {
            var rects = new Rect[textures.Length];
            int x = 0, y = 0, rowHeight = 0;
            for (int i = 0; i < textures.Length; i++) {
                int tw = textures[i].width, th = textures[i].height;
                if (x > 0 && x + tw > size) { x = 0; y += rowHeight + padding; rowHeight = 0; }
                if (x + tw > size || y + th > size) return null;
                rects[i] = new Rect(x, y, tw, th);
                x += tw + padding;
                rowHeight = Math.Max(rowHeight, th);
            }
            return rects;
        }
    }

    public class RenderTexture : Texture
    {
        internal Color[] pixels;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            name = ""; w = width; h = height;
            pixels = new Color[Math.Max(0, width * height)];
        }
        public static RenderTexture active { get; set; }
    }

    public static class Graphics
    {
        /// <summary>Copies the source's pixels (nearest, stretched) into dest.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            // Only a Texture2D source is read, so a RenderTexture source fills dest with clear,
            // and a null dest does nothing; Unity copies from render textures too and blits to the
            // screen when dest is null.
            Texture2D src = source as Texture2D;
            if (dest == null) return;
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.pixels[y * dest.width + x] = src == null || src.width == 0 || src.height == 0
                        ? Color.clear : src.GetPixel(x * src.width / dest.width, y * src.height / dest.height);
        }

        /// <summary>Stamps the texture (tinted by the material colour, alpha blended) into the pixel rect
        /// of RenderTexture.active.</summary>
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
            RenderTexture rt = RenderTexture.active;
            Texture2D src = texture as Texture2D;
            if (rt == null || src == null || src.width == 0 || src.height == 0) return;
            Color tint = mat != null ? mat.color : Color.white;
            int x0 = (int)Math.Floor(screenRect.x), y0 = (int)Math.Floor(screenRect.y);
            int rw = (int)Math.Ceiling(screenRect.width), rh = (int)Math.Ceiling(screenRect.height);
            for (int y = 0; y < rh; y++)
                for (int x = 0; x < rw; x++) {
                    int px = x0 + x, py = y0 + y;
                    if (px < 0 || py < 0 || px >= rt.width || py >= rt.height) continue;
                    Color c = src.GetPixel(x * src.width / rw, y * src.height / rh) * tint, d = rt.pixels[py * rt.width + px];
                    float a = c.a;
                    rt.pixels[py * rt.width + px] = new Color(c.r * a + d.r * (1 - a), c.g * a + d.g * (1 - a), c.b * a + d.b * (1 - a), a + d.a * (1 - a));
                }
        }
    }

    public static class GL
    {
        static readonly Stack<Matrix4x4> stack = new Stack<Matrix4x4>();
        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;
        public static void PushMatrix() { stack.Push(modelview); }
        public static void PopMatrix() { if (stack.Count > 0) modelview = stack.Pop(); }
        /// <summary>
        /// The arguments are ignored and only the modelview is reset; Unity's LoadPixelMatrix sets
        /// up a projection that maps the given pixel range.
        /// </summary>
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { modelview = Matrix4x4.identity; }
        internal static void Clear() { stack.Clear(); modelview = Matrix4x4.identity; }
    }

    /// <summary>Text in the world. Its renderer's bounds grow with the text: each character is
    /// 0.1 * characterSize wide and each line 0.1 * characterSize high, times the object's lossyScale;
    /// the box hangs right and down from the position (upper-left anchor).</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float characterSize { get; set; } = 1f;

        internal Bounds TextBounds()
        {
            string[] lines = (text ?? "").Split('\n');
            Vector3 s = transform.lossyScale;
            float w = 0.1f * characterSize * lines.Max(l => l.Length) * Math.Abs(s.x);
            float h = 0.1f * characterSize * lines.Length * Math.Abs(s.y);
            return new Bounds(transform.position + new Vector3(w / 2, -h / 2, 0), new Vector3(w, h, 0));
        }
    }

    /// <summary>Plays from when it is added (play on awake) until Stop; alive while playing and, unless
    /// looping, for duration + startLifetime after Play.</summary>
    public class ParticleSystem : Component
    {
        float playedAt;
        public bool isPlaying { get; private set; }
        public bool loop { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public int playCount { get; private set; }

        /// <summary>
        /// Every ParticleSystem starts playing when attached; Unity does this only when its play on
        /// awake option is on.
        /// </summary>
        internal override void Attached(bool cloned) { isPlaying = true; playedAt = Time.time; playCount = 0; }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            isPlaying = true; playedAt = Time.time; playCount++;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) { p.isPlaying = true; p.playedAt = Time.time; p.playCount++; }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = false;
        }
        public bool IsAlive(bool withChildren)
        {
            bool alive = isPlaying && (loop || Time.time - playedAt < duration + startLifetime);
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) alive |= p.IsAlive(false);
            return alive;
        }
    }
}
