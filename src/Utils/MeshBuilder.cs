using System.Collections.Generic;
using UnityEngine;

namespace Utils {
	/// <summary>
	/// Builds a mesh of quads laid out left to right. UVs are given in 0–1 and mapped into a
	/// sub-rectangle of the texture by Build.
	/// </summary>
	public class MeshBuilder {
		readonly List<Vector3> vertices = new List<Vector3>();
		readonly List<Vector2> uvs = new List<Vector2>();
		readonly List<int> triangles = new List<int>();

		/// <summary> A quad with its top-left corner at topLeft, extending right and down. </summary>
		public Quad QuadAt(Vector3 topLeft, float width, float height, Vector2 uvTopLeft, Vector2 uvBottomRight) {
			var tl = AddVertex(topLeft, uvTopLeft);
			var tr = AddVertex(topLeft + new Vector3(width, 0f, 0f), new Vector2(uvBottomRight.x, uvTopLeft.y));
			var br = AddVertex(topLeft + new Vector3(width, -height, 0f), uvBottomRight);
			var bl = AddVertex(topLeft + new Vector3(0f, -height, 0f), new Vector2(uvTopLeft.x, uvBottomRight.y));
			return AddQuad(tl, tr, br, bl);
		}

		/// <summary> A quad sharing the right edge of prev, as wide as given. </summary>
		public Quad QuadExtendRight(Quad prev, float width, Vector2 uvBottomRight) {
			var offset = new Vector3(width, 0f, 0f);
			var tr = AddVertex(vertices[prev.topRight] + offset, new Vector2(uvBottomRight.x, uvs[prev.topRight].y));
			var br = AddVertex(vertices[prev.bottomRight] + offset, uvBottomRight);
			return AddQuad(prev.topRight, tr, br, prev.bottomRight);
		}

		/// <summary> A quad of its own right of prev, as tall as prev, with new UVs. </summary>
		public Quad QuadRightOf(Quad prev, float width, Vector2 uvTopLeft, Vector2 uvBottomRight) {
			var topLeft = vertices[prev.topRight];
			var height = topLeft.y - vertices[prev.bottomRight].y;
			return QuadAt(topLeft, width, height, uvTopLeft, uvBottomRight);
		}

		public Mesh Build(string name, Vector2 uvOffset, Vector2 uvSize) {
			var uv = new Vector2[uvs.Count];
			var normals = new Vector3[vertices.Count];
			for (int i = 0; i < uv.Length; i++) {
				uv[i] = new Vector2(uvOffset.x + uvs[i].x * uvSize.x, uvOffset.y + uvs[i].y * uvSize.y);
				normals[i] = Vector3.back;
			}
			return new Mesh {
				name = name,
				vertices = vertices.ToArray(),
				normals = normals,
				triangles = triangles.ToArray(),
				uv = uv
			};
		}

		int AddVertex(Vector3 position, Vector2 uv) {
			vertices.Add(position);
			uvs.Add(uv);
			return vertices.Count - 1;
		}

		Quad AddQuad(int tl, int tr, int br, int bl) {
			// Clockwise as seen from -z, as in TiledQuadMesh.
			triangles.AddRange(new[] { tl, tr, bl, tr, br, bl });
			return new Quad(tr, br);
		}
	}
}
