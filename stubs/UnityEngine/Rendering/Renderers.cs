// Stand-in for the Unity engine's renderers and render assets: Renderer, SpriteRenderer, MeshRenderer,
// ParticleSystemRenderer, MeshFilter, Mesh, Material and Sprite. They hold values only; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;

		public int sortingOrder { get; set; }

		public Material sharedMaterial {
			get => shared.Length > 0 ? shared[0] : null;
			set { shared = new[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials {
			get => (Material[])shared.Clone();
			set { shared = (Material[])value.Clone(); instanced = false; }
		}
		/// <summary>The first material; on first use the renderer's materials become its own copies.</summary>
		public Material material {
			get { Instance(); return sharedMaterial; }
			set => sharedMaterial = value;
		}
		public Material[] materials {
			get { Instance(); return sharedMaterials; }
			set => sharedMaterials = value;
		}

		void Instance() {
			if (instanced) return;
			shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
			instanced = true;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class MeshFilter : Component
	{
		/// <summary>Reading it with no mesh assigned assigns a new empty one, as the engine does.</summary>
		public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
	}

	public class Sprite : Object
	{
		/// <summary>A blank placeholder (Resources): a 1x1 texture covered whole.</summary>
		Sprite() : this(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f)) { }
		Sprite(Texture2D texture, Rect rect) {
			this.texture = texture; this.rect = rect;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite(texture, rect) { name = texture?.name };

		public Texture2D texture { get; }
		public Rect rect { get; }
	}
}
