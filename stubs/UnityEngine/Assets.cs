// Stand-in for the Unity engine's assets: Texture, Texture2D (pixels kept, PNG encoding), RenderTexture, Sprite, Material, Shader, Mesh, Font, AudioClip, AnimationClip, TextAsset, PhysicMaterial and ImageConversion; plain holders, nothing is drawn or played.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
        RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, RGB9e5Float = 22, BC4 = 26, BC5 = 27, BC6H = 24, BC7 = 25,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, EAC_R = 41, ETC2_RGB = 45, ETC2_RGBA1 = 46, ETC2_RGBA8 = 47,
        ASTC_4x4 = 48, ASTC_6x6 = 50, ASTC_8x8 = 51, RG16 = 62, R8 = 63
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum SpriteMeshType { FullRect = 0, Tight = 1 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, Default = 7, ARGBFloat = 11, R8 = 16 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public class Texture : Object
    {
        protected int textureWidth, textureHeight;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
        public float mipMapBias;

        protected Texture() { }
        public virtual int width { get { return textureWidth; } set { textureWidth = value; } }
        public virtual int height { get { return textureHeight; } set { textureHeight = value; } }
        public virtual int mipmapCount { get { return 1; } }
        public Vector2 texelSize { get { return new Vector2(textureWidth > 0 ? 1f / textureWidth : 0f, textureHeight > 0 ? 1f / textureHeight : 0f); } }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        bool mipChain;
        public TextureFormat format { get; private set; }
        public bool isReadable = true;

        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        /// <summary>
        /// The linear flag is ignored in this stub, while Unity uses it to choose linear rather
        /// than sRGB sampling.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            textureWidth = Math.Max(0, width);
            textureHeight = Math.Max(0, height);
            format = textureFormat;
            this.mipChain = mipChain;
            name = "";
        }

        public override int mipmapCount { get { return mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(textureWidth, textureHeight)), 2)) : 1; } }

        Color32[] Pixels()
        {
            if (pixels == null || pixels.Length != textureWidth * textureHeight) pixels = new Color32[textureWidth * textureHeight];
            return pixels;
        }
        bool Inside(int x, int y) { return x >= 0 && y >= 0 && x < textureWidth && y < textureHeight; }

        /// <summary>
        /// These Apply overloads keep no GPU copy, so they only mark the texture unreadable when
        /// asked, whereas Unity uploads the changed pixels to the GPU here.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { if (makeNoLongerReadable) isReadable = false; }
        public bool Resize(int width, int height)
        {
            textureWidth = Math.Max(0, width);
            textureHeight = Math.Max(0, height);
            pixels = null;
            return true;
        }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; mipChain = hasMipMap; return Resize(width, height); }

        // Nothing is drawn, so the screen reads back as opaque black.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                    if (Inside(destX + i, destY + j)) Pixels()[(destY + j) * textureWidth + destX + i] = new Color32(0, 0, 0, 255);
        }

        internal byte[] LoadedImage;

        // A PNG of the pixels (8-bit RGB for RGB24, else RGBA; rows top first as PNG wants).
        internal byte[] EncodePng()
        {
            bool rgb = format == TextureFormat.RGB24 || format == TextureFormat.RGB565;
            int channels = rgb ? 3 : 4, w = textureWidth, h = textureHeight;
            var p = Pixels();
            var raw = new byte[(w * channels + 1) * h];
            int k = 0;
            for (int row = h - 1; row >= 0; row--)
            {
                raw[k++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color32 c = p[row * w + x];
                    raw[k++] = c.r; raw[k++] = c.g; raw[k++] = c.b;
                    if (!rgb) raw[k++] = c.a;
                }
            }
            byte[] compressed;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
                compressed = ms.ToArray();
            }
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var ihdr = new byte[13];
                WriteBE(ihdr, 0, w); WriteBE(ihdr, 4, h);
                ihdr[8] = 8; ihdr[9] = (byte)(rgb ? 2 : 6);
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }
        static void WriteBE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[4];
            WriteBE(head, 0, data.Length);
            s.Write(head, 0, 4);
            var body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            WriteBE(head, 0, (int)Crc32.Compute(body));
            s.Write(head, 0, 4);
        }

        // Keeps the bytes and takes the image's size from a PNG or JPEG header; the pixels are not decoded.
        internal bool LoadImageBytes(byte[] data)
        {
            if (data == null) return false;
            LoadedImage = (byte[])data.Clone();
            int w = 0, h = 0;
            if (data.Length >= 24 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
            {
                w = ReadBE(data, 16); h = ReadBE(data, 20);
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { h = (data[i + 5] << 8) | data[i + 6]; w = (data[i + 7] << 8) | data[i + 8]; break; }
                    i += 2 + len;
                }
            }
            if (w > 0 && h > 0) Resize(w, h);
            // This stub returns true for any non-null bytes, even ones that are neither PNG nor
            // JPEG and leave the size unchanged, whereas Unity's LoadImage returns false when the
            // data cannot be decoded.
            return true;
        }
        static int ReadBE(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex) { return tex.EncodePng(); }
        public static bool LoadImage(this Texture2D tex, byte[] data) { return tex.LoadImageBytes(data); }
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            bool ok = tex.LoadImageBytes(data);
            if (markNonReadable) tex.isReadable = false;
            return ok;
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;

        internal RenderTexture() : this(256, 256, 24) { }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            textureWidth = width; textureHeight = height; this.depth = depth; this.format = format; name = "";
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D spriteTexture;
        Rect spriteRect;
        Vector2 normalizedPivot = new Vector2(0.5f, 0.5f);
        float ppu = 100f;
        Vector4 spriteBorder;

        Sprite() { name = ""; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, default(Vector4), false); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, default(Vector4), false); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, default(Vector4), false); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, default(Vector4), false); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, border, false); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border, bool generateFallbackPhysicsShape)
        {
            if (texture == null) { Debug.LogError("Sprite.Create: texture is null"); return null; }
            return new Sprite
            {
                name = texture.name ?? "",
                spriteTexture = texture,
                spriteRect = rect,
                normalizedPivot = pivot,
                ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f,
                spriteBorder = border
            };
        }

        public Texture2D texture { get { return spriteTexture; } }
        public Rect rect { get { return spriteRect; } }
        public Rect textureRect { get { return spriteRect; } }
        public Vector2 textureRectOffset { get { return Vector2.zero; } }
        public Vector2 pivot { get { return new Vector2(normalizedPivot.x * spriteRect.width, normalizedPivot.y * spriteRect.height); } }
        public float pixelsPerUnit { get { return ppu; } }
        public Vector4 border { get { return spriteBorder; } }
        public bool packed { get { return false; } }
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(spriteRect.width / ppu, spriteRect.height / ppu, 0.2f);
                var center = new Vector3((0.5f - normalizedPivot.x) * size.x, (0.5f - normalizedPivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public class Shader : Object
    {
        static readonly ConcurrentDictionary<string, Shader> found = new ConcurrentDictionary<string, Shader>();
        public static int globalMaximumLOD = int.MaxValue;
        public int maximumLOD = int.MaxValue;
        public int renderQueue = 2000;

        internal Shader() { }

        // Every shader name is found: one Shader object per name.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Unity's Shader.Find returns null for a name it has no shader for, unlike this stub.
            return found.GetOrAdd(name, n => new Shader { name = n });
        }
        public bool isSupported { get { return true; } }
    }

    [Serializable]
    internal struct MaterialProperty
    {
        public string Name;
        public Color Color;
        public Vector4 Vector;
        public float Float;
        public Texture Texture;
    }

    public class Material : Object
    {
        Shader materialShader;
        List<MaterialProperty> properties = new List<MaterialProperty>();
        internal Object instanceOwner;

        internal Material() : this(Shader.Find("Standard")) { }
        public Material(Shader shader)
        {
            materialShader = shader;
            name = "";
            SetColor("_Color", new Color(1f, 1f, 1f, 1f));
        }
        public Material(Material source)
        {
            name = source != null ? source.name : "";
            if (source != null) CopyPropertiesFromMaterial(source);
            else SetColor("_Color", new Color(1f, 1f, 1f, 1f));
        }

        public Shader shader { get { return materialShader; } set { materialShader = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale
        {
            get { return HasSet("_MainTex_ST_Scale") ? (Vector2)GetVector("_MainTex_ST_Scale") : Vector2.one; }
            set { SetVector("_MainTex_ST_Scale", new Vector4(value.x, value.y, 0f, 0f)); }
        }

        int Index(string n) { return properties.FindIndex(p => p.Name == n); }
        bool HasSet(string n) { return Index(n) >= 0; }
        MaterialProperty Get(string n) { int i = Index(n); return i >= 0 ? properties[i] : new MaterialProperty { Name = n }; }
        void Put(MaterialProperty p) { int i = Index(p.Name); if (i >= 0) properties[i] = p; else properties.Add(p); }

        public void SetColor(string name, Color value) { var p = Get(name); p.Color = value; p.Vector = value; Put(p); }
        public Color GetColor(string name) { return Get(name).Color; }
        public void SetVector(string name, Vector4 value) { var p = Get(name); p.Vector = value; p.Color = value; Put(p); }
        public Vector4 GetVector(string name) { return Get(name).Vector; }
        public void SetTexture(string name, Texture value) { var p = Get(name); p.Texture = value; Put(p); }
        public Texture GetTexture(string name) { return Get(name).Texture; }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            materialShader = mat.materialShader;
            properties = new List<MaterialProperty>(mat.properties);
        }

        // The copy that Renderer.material hands out.
        internal Material Instance(Object owner)
        {
            var m = new Material(this) { name = (name ?? "") + " (Instance)" };
            m.instanceOwner = owner;
            return m;
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] meshVertices = new Vector3[0];
        Vector3[] meshNormals = new Vector3[0];
        Vector4[] meshTangents = new Vector4[0];
        Vector2[] meshUv = new Vector2[0];
        Vector2[] meshUv2 = new Vector2[0];
        Color[] meshColors = new Color[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };
        Bounds meshBounds;
        internal Object instanceOwner;
        public bool isReadable = true;

        public Mesh() { name = ""; }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(meshVertices); } set { meshVertices = Copy(value); } }
        public Vector3[] normals { get { return Copy(meshNormals); } set { meshNormals = Copy(value); } }
        public Vector4[] tangents { get { return Copy(meshTangents); } set { meshTangents = Copy(value); } }
        public Vector2[] uv { get { return Copy(meshUv); } set { meshUv = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(meshUv2); } set { meshUv2 = Copy(value); } }
        public Color[] colors { get { return Copy(meshColors); } set { meshColors = Copy(value); } }
        public Color32[] colors32
        {
            get { var r = new Color32[meshColors.Length]; for (int i = 0; i < r.Length; i++) r[i] = meshColors[i]; return r; }
            set { meshColors = new Color[value == null ? 0 : value.Length]; for (int i = 0; i < meshColors.Length; i++) meshColors[i] = value[i]; }
        }
        public int[] triangles
        {
            get { var all = new List<int>(); foreach (var s in subMeshes) all.AddRange(s); return all.ToArray(); }
            set { subMeshes = new List<int[]> { Copy(value) }; }
        }
        public int vertexCount { get { return meshVertices.Length; } }
        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); if (value >= 0 && subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value); }
        }
        public Bounds bounds { get { return meshBounds; } set { meshBounds = value; } }

        public void SetVertices(List<Vector3> inVertices) { meshVertices = inVertices == null ? new Vector3[0] : inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { meshNormals = inNormals == null ? new Vector3[0] : inNormals.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            var a = uvs == null ? new Vector2[0] : uvs.ToArray();
            // Channels other than 0 and 1 are dropped silently in this stub, whereas Unity's
            // meshes accept further UV channels.
            if (channel == 0) meshUv = a; else if (channel == 1) meshUv2 = a;
        }
        public void SetColors(List<Color> inColors) { meshColors = inColors == null ? new Color[0] : inColors.ToArray(); }
        public void SetTriangles(int[] triangles, int submesh) { SetTriangles(triangles, submesh, true); }
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds)
        {
            if (submesh < 0) return;
            // This stub grows subMeshCount to fit the index, whereas Unity logs an error and sets
            // nothing when the submesh index is at or past subMeshCount.
            subMeshCount = Math.Max(subMeshCount, submesh + 1);
            subMeshes[submesh] = Copy(triangles);
            if (calculateBounds) RecalculateBounds();
        }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles == null ? new int[0] : triangles.ToArray(), submesh, true); }
        public int[] GetTriangles(int submesh) { return submesh >= 0 && submesh < subMeshes.Count ? Copy(subMeshes[submesh]) : new int[0]; }
        public void GetVertices(List<Vector3> result) { result.Clear(); result.AddRange(meshVertices); }

        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout)
        {
            meshVertices = new Vector3[0]; meshNormals = new Vector3[0]; meshTangents = new Vector4[0];
            meshUv = new Vector2[0]; meshUv2 = new Vector2[0]; meshColors = new Color[0];
            subMeshes = new List<int[]> { new int[0] };
            meshBounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds()
        {
            if (meshVertices.Length == 0) { meshBounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 lo = meshVertices[0], hi = meshVertices[0];
            foreach (var v in meshVertices)
            {
                lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
            }
            meshBounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        // Each vertex gets the normalised sum of the face normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var sum = new Vector3[meshVertices.Length];
            foreach (var tris in subMeshes)
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    if (a < 0 || b < 0 || c < 0 || a >= sum.Length || b >= sum.Length || c >= sum.Length) continue;
                    Vector3 n = Vector3.Cross(meshVertices[b] - meshVertices[a], meshVertices[c] - meshVertices[a]);
                    sum[a] += n; sum[b] += n; sum[c] += n;
                }
            for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
            meshNormals = sum;
        }
        /// <summary>
        /// This stub only fills zero tangents, one per vertex, whereas Unity computes them from the
        /// mesh's normals and UVs.
        /// </summary>
        public void RecalculateTangents() { meshTangents = new Vector4[meshVertices.Length]; }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { if (markNoLongerReadable) isReadable = false; }

        internal Mesh Duplicate(string newName)
        {
            var m = new Mesh { name = newName };
            m.meshVertices = Copy(meshVertices); m.meshNormals = Copy(meshNormals); m.meshTangents = Copy(meshTangents);
            m.meshUv = Copy(meshUv); m.meshUv2 = Copy(meshUv2); m.meshColors = Copy(meshColors);
            m.subMeshes = new List<int[]>();
            foreach (var s in subMeshes) m.subMeshes.Add(Copy(s));
            m.meshBounds = meshBounds;
            return m;
        }
    }

    public sealed class Font : Object
    {
        public int fontSize;
        public bool dynamic = true;
        public Material material;
        public int lineHeight;
        public string[] fontNames = new string[0];

        public Font() { name = ""; }
        public Font(string name) { this.name = name; fontNames = new[] { name }; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) { return new Font(fontnames != null && fontnames.Length > 0 ? fontnames[0] : "") { fontSize = size, fontNames = fontnames ?? new string[0] }; }
        /// <summary>
        /// Always empty in this stub, while Unity lists the fonts installed on the system.
        /// </summary>
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
    }

    public sealed class AudioClip : Object
    {
        int clipSamples = 44100;
        int clipFrequency = 44100;
        int clipChannels = 1;
        public bool preloadAudioData = true;

        AudioClip() { name = ""; }

        // The clip's length in seconds (blank clips last a nominal 1 s).
        public float length { get { return clipFrequency > 0 ? (float)clipSamples / clipFrequency : 0f; } }
        public int samples { get { return clipSamples; } }
        public int frequency { get { return clipFrequency; } }
        public int channels { get { return clipChannels; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name ?? "", clipSamples = Math.Max(0, lengthSamples), clipChannels = Math.Max(1, channels), clipFrequency = Math.Max(1, frequency) };
        }
    }

    public sealed class AnimationClip : Object
    {
        float clipLength = 1f;
        public float frameRate = 60f;
        public WrapMode wrapMode;
        public bool legacy;
        public Bounds localBounds;

        public AnimationClip() { name = ""; }

        // Seconds the clip lasts: a nominal 1 s unless the host or a test sets it.
        public float length { get { return clipLength; } set { clipLength = Math.Max(0f, value); } }
        public bool isLooping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
        public bool empty { get { return false; } }
        /// <summary>
        /// Leaves the object untouched in this stub, whereas Unity poses the GameObject as the clip
        /// has it at the given time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
        public void ClearCurves() { }
        public void EnsureQuaternionContinuity() { }
    }

    public class TextAsset : Object
    {
        string content;
        byte[] raw;

        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; name = ""; }
        internal TextAsset(byte[] bytes) { raw = bytes ?? new byte[0]; content = Encoding.UTF8.GetString(raw); name = ""; }

        public string text { get { return content; } }
        public byte[] bytes { get { return raw != null ? (byte[])raw.Clone() : Encoding.UTF8.GetBytes(content); } }
        public long dataSize { get { return raw != null ? raw.Length : Encoding.UTF8.GetByteCount(content); } }
        public override string ToString() { return content; }
    }

    // CRC-32 (IEEE), used for PNG chunks and Animator.StringToHash.
    internal static class Crc32
    {
        static readonly uint[] table = Build();
        static uint[] Build()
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
        public static uint Compute(byte[] data)
        {
            uint c = 0xFFFFFFFFu;
            foreach (byte b in data) c = table[(c ^ b) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }
    }
}
