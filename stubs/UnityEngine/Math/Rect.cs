// Stand-in for the Unity engine's Rect and Bounds: an axis-aligned 2D rectangle and 3D box.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
		public Vector2 min => new Vector2(xMin, yMin);
		/// <summary>
		/// xMin, xMax, yMin and yMax are read-only in this stub, unlike Unity's Rect, where each
		/// can also be set.
		/// </summary>
		public float xMin => MathF.Min(x, x + width);
		public float xMax => MathF.Max(x, x + width);
		public float yMin => MathF.Min(y, y + height);
		public float yMax => MathF.Max(y, y + height);

		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	[Serializable]
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }

		public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
		public Vector3 max { get => center + extents; set => SetMinMax(min, value); }

		public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) / 2f; center = min + extents; }
		public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
		public override string ToString() => $"Center: {center}, Extents: {extents}";
	}
}
