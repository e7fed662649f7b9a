// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SpriteRenderer, LineRenderer,
// TrailRenderer, SpriteMask), Material, Shader, Sprite and Light: they keep what the code sets; nothing
// is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>The renderer's own material, made on first use as Unity does.</summary>
        public Material material { get => ownMaterial ??= new Material(); set => ownMaterial = value; }

        /// <summary>Nothing is drawn, so the box is the point where the renderer stands.</summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class SpriteMask : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        /// <summary>The shader of that name, the same object each time.</summary>
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out Shader shader)) known[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Sprite : Object { }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
