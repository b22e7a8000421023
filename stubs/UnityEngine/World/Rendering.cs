// Stand-in for UnityEngine (the game engine), not the engine itself: renderers, materials, shaders, meshes, lights and render settings (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>Any name is found (there are no shader files here).</summary>
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    /// <summary>A material keeps its colours by property name. A new material from a shader has
    /// a white "_Color", as the standard shader does.</summary>
    public class Material : Object
    {
        // Replaced, never changed in place, so a copied material never shares changes.
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        // Instance id of the renderer this material was made for by Renderer.material (0: an asset).
        internal int instanceOwner;

        public Material(Shader shader)
        {
            this.shader = shader;
            SetColor("_Color", Color.white);
        }

        public Material(Material source)
        {
            shader = source.shader;
            colors = source.colors;
            name = source.name;
        }

        public Shader shader { get; set; }

        public void SetColor(string name, Color value)
        {
            Dictionary<string, Color> copy = new Dictionary<string, Color>(colors);
            copy[name] = value;
            colors = copy;
        }

        /// <summary>A colour never set reads as clear black.</summary>
        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : default(Color);
        }
    }

    /// <summary>
    /// As in the engine: sharedMaterial(s) are what was assigned; reading material(s) gives this
    /// renderer its own copies ("name (Instance)") first, so changing them leaves the assets alone.
    /// Assigning material(s) assigns without copying.
    /// </summary>
    public class Renderer : Component
    {
        // Replaced, never changed in place, so copied renderers do not share it.
        private Material[] slots = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set { SetSlot(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                if (slots.Length == 0 || slots[0] == null)
                {
                    return null;
                }
                Own(1);
                return slots[0];
            }
            set { SetSlot(value); }
        }

        public Material[] materials
        {
            get
            {
                Own(slots.Length);
                return (Material[])slots.Clone();
            }
            set { sharedMaterials = value; }
        }

        private void SetSlot(Material value)
        {
            Material[] copy = slots.Length == 0 ? new Material[1] : (Material[])slots.Clone();
            copy[0] = value;
            slots = copy;
        }

        private void Own(int count)
        {
            int id = GetInstanceID();
            Material[] copy = (Material[])slots.Clone();
            bool changed = false;
            for (int i = 0; i < count; i++)
            {
                if (copy[i] != null && copy[i].instanceOwner != id)
                {
                    Material instance = new Material(copy[i]);
                    instance.name = copy[i].name + " (Instance)";
                    instance.instanceOwner = id;
                    copy[i] = instance;
                    changed = true;
                }
            }
            if (changed)
            {
                slots = copy;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public static class RenderSettings
    {
        private static readonly Color DefaultAmbient = new Color(0.212f, 0.227f, 0.259f, 1f);

        static RenderSettings()
        {
            ambientLight = DefaultAmbient;
            EngineLoop.OnReset += () => ambientLight = DefaultAmbient;
        }

        public static Color ambientLight { get; set; }
    }
}
