// Stand-in for the Unity engine's renderers and render assets: Renderer, SpriteRenderer, MeshRenderer,
// ParticleSystemRenderer, MeshFilter, Mesh, Material and Sprite. They hold values only; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;

		public bool enabled { get; set; } = true;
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
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear() {
			vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0];
			colors = new Color[0]; triangles = new int[0];
		}

		public void RecalculateBounds() {
			if (vertices.Length == 0) { bounds = default; return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (var v in vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>Each vertex gets the normalised sum of the normals of the triangles using it.</summary>
		public void RecalculateNormals() {
			var n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				var face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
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
		Sprite() : this(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f), 100f) { }
		Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			this.texture = texture; this.rect = rect; this.pivot = pivot; this.pixelsPerUnit = pixelsPerUnit;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite(texture, rect, pivot, pixelsPerUnit) { name = texture?.name };

		public Texture2D texture { get; }
		public Rect rect { get; }
		/// <summary>Relative to the rect (0..1), as Create takes it.</summary>
		public Vector2 pivot { get; }
		public float pixelsPerUnit { get; }
	}
}
