// Stand-in for the Unity 4 engine (UnityEngine): textures, materials, meshes, renderers, lights, particles, GUI textures, quality, screen, gizmos and render settings. State only; it draws/plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base class of all textures; only its size is kept.</summary>
    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        public int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>A 2D texture with no pixels.</summary>
    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }
    }

    /// <summary>A cube map texture with no pixels.</summary>
    public class Cubemap : Texture
    {
        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            width = size;
            height = size;
        }
    }

    /// <summary>A movie texture; keeps its audio clip and playing flag.</summary>
    public class MovieTexture : Texture
    {
        private AudioClip m_AudioClip;
        private bool m_IsPlaying;

        public AudioClip audioClip
        {
            get { return m_AudioClip; }
            set { m_AudioClip = value; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }
    }

    /// <summary>A material: named float, colour and texture properties kept in dictionaries.</summary>
    public class Material : Object
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material()
        {
            m_Colors["_Color"] = Color.white;
        }

        // True for "_Color", "_MainTex" and any property that was set.
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_Color" || propertyName == "_MainTex"
                || m_Floats.ContainsKey(propertyName)
                || m_Colors.ContainsKey(propertyName)
                || m_Textures.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Floats[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_Textures[propertyName] = texture;
        }
    }

    /// <summary>Mesh data: vertices and triangle indices.</summary>
    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private int[] m_Triangles = new int[0];

        public Vector3[] vertices
        {
            get { return m_Vertices; }
            set { m_Vertices = value; }
        }

        public int[] triangles
        {
            get { return m_Triangles; }
            set { m_Triangles = value; }
        }
    }

    /// <summary>Base class of renderers; keeps materials and flags. material, sharedMaterial and materials[0] are the same slot.</summary>
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // Creates a material named after the object when there is none.
        public Material material
        {
            get { return FirstMaterial(); }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        // The getter returns the renderer's own array, creating one material if it is empty.
        public Material[] materials
        {
            get
            {
                FirstMaterial();
                return m_Materials;
            }
            set
            {
                if (value == null)
                {
                    m_Materials = new Material[0];
                }
                else
                {
                    m_Materials = (Material[])value.Clone();
                }
            }
        }

        // Centred on the transform's position, sized by its lossy scale.
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }

        private Material FirstMaterial()
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            if (m_Materials[0] == null)
            {
                Material created = new Material();
                created.name = gameObject != null ? gameObject.name : name;
                m_Materials[0] = created;
            }
            return m_Materials[0];
        }
    }

    /// <summary>Renders a mesh (nothing is drawn here).</summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>Line strip renderer; keeps its points, widths and colours.</summary>
    public class LineRenderer : Renderer
    {
        // Internal so the stand-in host can inspect them; Unity 4 has no getters for these.
        internal Vector3[] m_Positions = new Vector3[0];
        internal float m_StartWidth = 1f;
        internal float m_EndWidth = 1f;
        internal Color m_StartColor = Color.white;
        internal Color m_EndColor = Color.white;

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref m_Positions, Mathf.Max(count, 0));
        }

        // Out-of-range indices are ignored.
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length)
            {
                m_Positions[index] = position;
            }
        }

        public void SetWidth(float start, float end)
        {
            m_StartWidth = start;
            m_EndWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            m_StartColor = start;
            m_EndColor = end;
        }
    }

    /// <summary>A light source; keeps colour, intensity and range.</summary>
    public class Light : Behaviour
    {
    }

    /// <summary>A particle system; keeps its playing flag and emission rate.</summary>
    public class ParticleSystem : Component
    {
        private bool m_IsPlaying;

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }

    /// <summary>Base class of screen-space GUI elements.</summary>
    public class GUIElement : Behaviour
    {
    }

    /// <summary>A screen-space texture; keeps texture, colour and pixel inset.</summary>
    public class GUITexture : GUIElement
    {
        private Texture m_Texture;
        private Rect m_PixelInset;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public Rect pixelInset
        {
            get { return m_PixelInset; }
            set { m_PixelInset = value; }
        }
    }

    /// <summary>Quality levels and related switches.</summary>
    public static class QualitySettings
    {
        private static readonly string[] s_Names = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int s_Level = 3;
        private static int s_VSyncCount = 1;

        public static string[] names
        {
            get { return (string[])s_Names.Clone(); }
        }

        public static int vSyncCount
        {
            get { return s_VSyncCount; }
            set { s_VSyncCount = value; }
        }

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        // Clamped to the valid levels.
        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
        }
    }

    /// <summary>The game window: size, resolutions and cursor flags.</summary>
    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;
        private static bool s_FullScreen;
        private static Resolution s_CurrentResolution = MakeResolution(1280, 720, 60);
        private static readonly Resolution[] s_Resolutions = new Resolution[]
        {
            MakeResolution(800, 600, 60),
            MakeResolution(1024, 768, 60),
            MakeResolution(1280, 720, 60),
            MakeResolution(1366, 768, 60),
            MakeResolution(1600, 900, 60),
            MakeResolution(1920, 1080, 60)
        };

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        public static Resolution currentResolution
        {
            get { return s_CurrentResolution; }
        }

        public static Resolution[] resolutions
        {
            get { return (Resolution[])s_Resolutions.Clone(); }
        }

        // A refresh rate of 0 means 60 Hz.
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
            s_CurrentResolution = MakeResolution(width, height, preferredRefreshRate > 0 ? preferredRefreshRate : 60);
        }

        private static Resolution MakeResolution(int width, int height, int refreshRate)
        {
            Resolution r = new Resolution();
            r.width = width;
            r.height = height;
            r.refreshRate = refreshRate;
            return r;
        }
    }

    /// <summary>Editor gizmo drawing; keeps the colour and draws nothing.</summary>
    public static class Gizmos
    {
        private static Color s_Color = Color.white;

        public static Color color
        {
            get { return s_Color; }
            set { s_Color = value; }
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
