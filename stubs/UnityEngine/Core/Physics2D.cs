// Stand-in for the Unity engine's 2D physics and Camera: box triggers only. Each frame, enabled
// BoxCollider2Ds of active objects that begin or stop overlapping call OnTriggerEnter2D /
// OnTriggerExit2D(Collider2D other) on the components of both objects. Colliders on one object, or
// under one Rigidbody2D, or on layers set apart with IgnoreLayerCollision, do not meet. Nothing moves
// by physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }

		internal Rigidbody2D Body => GetComponentInParentOf<Rigidbody2D>(transform);
		static T GetComponentInParentOf<T>(Transform t) where T : Component {
			for (; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		/// <summary>World-space box (axis-aligned around the rotated shape).</summary>
		public Bounds bounds {
			get {
				var b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
				for (int i = 0; i < 4; i++)
					b.Encapsulate(transform.TransformPoint(offset + new Vector2((i & 1) == 0 ? -size.x : size.x, i < 2 ? -size.y : size.y) / 2f));
				return b;
			}
		}
	}

	public class Rigidbody2D : Component { }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main => Engine.objects.Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public static class Physics2D
	{
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>The project's layer settings: whether colliders on the two layers meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			if (ignore) ignored.Add(Pair(layer1, layer2));
			else ignored.Remove(Pair(layer1, layer2));
		}

		static (int, int) Pair(int a, int b) => a < b ? (a, b) : (b, a);

		internal static void Reset() {
			contacts.Clear();
			ignored.Clear();
		}

		internal static void Triggers() {
			var boxes = Engine.objects.Where(g => g.Live).SelectMany(g => g.GetComponents<BoxCollider2D>())
				.Where(c => c.enabled).Select(c => (c, c.bounds, c.Body)).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					var (a, ab, ar) = boxes[i];
					var (b, bb, br) = boxes[j];
					if (a.go == b.go || (ar != null && ar == br)) continue;
					if (ignored.Contains(Pair(a.go.layer, b.go.layer))) continue;
					var min = Vector3.Max(ab.min, bb.min);
					var max = Vector3.Min(ab.max, bb.max);
					if (min.x < max.x && min.y < max.y) now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			var old = contacts;
			contacts = now;
			foreach (var p in now) if (!old.Contains(p)) Tell(p, "OnTriggerEnter2D");
			foreach (var p in old) if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Tell(p, "OnTriggerExit2D");
		}

		static void Tell((BoxCollider2D a, BoxCollider2D b) p, string message) {
			foreach (var c in p.a.go.components.ToArray()) if (!p.a.go.destroyed) Engine.Send(c, message, p.b);
			foreach (var c in p.b.go.components.ToArray()) if (!p.b.go.destroyed) Engine.Send(c, message, p.a);
		}
	}
}
