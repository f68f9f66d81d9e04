// Part of the stand-in for the Unity engine: rendering, which is inert here: renderers, meshes, materials, shaders,
// textures, particles, trails and lights keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        public int renderQueue { get; private set; } = 2000;
        /// <summary>The shader of that name (every name exists).</summary>
        public static Shader Find(string name)
        {
            lock (s_shaders)
            {
                if (!s_shaders.TryGetValue(name, out var s))
                    s_shaders[name] = s = new Shader { m_name = name, renderQueue = name.Contains("Transparent") ? 3000 : 2000 };
                return s;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 1;
        public int height { get; protected set; } = 1;
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; m_name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            m_renderQueue = source.m_renderQueue;
            m_props = new Dictionary<string, object>(source.m_props);
            m_name = source.m_name;
        }
        internal Material() { }
        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m.m_props = new Dictionary<string, object>(m_props);
            return m;
        }

        public Shader shader { get; set; }
        int m_renderQueue = -1;
        public int renderQueue { get => m_renderQueue >= 0 ? m_renderQueue : shader?.renderQueue ?? 2000; set => m_renderQueue = value; }
        public Color color { get => m_props.TryGetValue("_Color", out var v) && v is Color c ? c : Color.white; set => m_props["_Color"] = value; }
        public Texture mainTexture { get => m_props.TryGetValue("_MainTex", out var v) ? v as Texture : null; set => m_props["_MainTex"] = value; }
        public void SetFloat(string name, float f) => m_props[name] = f;
        public void SetColor(string name, Color c) => m_props[name] = c;
        public void SetTexture(string name, Texture t) => m_props[name] = t;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;
        /// <summary>The mesh (a blank one is made on first use).</summary>
        public Mesh mesh { get => m_mesh ??= new Mesh { m_name = "Mesh" }; set => m_mesh = value; }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        HashSet<int> m_owned = new HashSet<int>();
        public bool enabled { get; set; } = true;

        internal override void AfterClone() { m_materials = (Material[])m_materials.Clone(); m_owned = new HashSet<int>(); }

        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }

        /// <summary>This renderer's own material: a copy of the shared one is made on first use, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (m_materials.Length == 0) m_materials = new Material[1];
                if (m_materials[0] == null) m_materials[0] = new Material(Shader.Find("Diffuse"));
                else if (!m_owned.Contains(0)) m_materials[0] = new Material(m_materials[0]) { m_name = m_materials[0].name + " (Instance)" };
                m_owned.Add(0);
                return m_materials[0];
            }
            set { sharedMaterial = value; m_owned.Add(0); }
        }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_materials.Length; i++)
                    if (!m_owned.Contains(i)) { if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]); m_owned.Add(i); }
                return (Material[])m_materials.Clone();
            }
            set { m_materials = (Material[])(value ?? new Material[0]).Clone(); for (int i = 0; i < m_materials.Length; i++) m_owned.Add(i); }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
        public float time { get; private set; }
        public void Play() => time = 0;
        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
