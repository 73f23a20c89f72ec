// Stand-in for the Unity engine's Transform and RectTransform: position, rotation and scale relative
// to a parent, the child list (enumerable), lookup of children by name or path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Self is defined here, unlike Unity, which also has Space.World; Translate ignores its
	/// relativeTo argument and always moves along this transform's own axes.
	/// </summary>
	public enum Space { Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		internal void CopyFrom(Transform t) {
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
			parentT = t.parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(t)] = this;
			children.AddRange(t.children);
			foreach (var c in children) c.parentT = this;
		}

		public Transform parent { get => parentT; set => SetParent(value, true); }

		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			if (newParent == parentT) return;
			bool wasLive = go.Live;
			var scene = go.SceneData;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = newParent;
			if (newParent != null) newParent.children.Add(this);
			else go.sceneData = scene;
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				var ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (!wasLive && go.Live) Engine.Activate(go);
			else if (wasLive && !go.Live) Engine.Deactivate(go, true);
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Vector3 position {
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation {
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p) {
			var v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			var v = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		/// <summary>Moves by (x, y, z) in this transform's own axes.</summary>
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => position += rotation * new Vector3(x, y, z);

		/// <summary>A child, or a descendant by a path of names such as "ButtonGroup/Text"; inactive ones too.</summary>
		public Transform Find(string path) {
			var t = this;
			foreach (var part in path.Split('/')) if ((t = t?.FindDirect(part)) == null) return null;
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		internal Transform FindDirect(string name) => children.Find(c => c.go.name == name);

		/// <summary>The direct children (a copy, so destroying them while looping is safe).</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	/// <summary>
	/// An empty subclass in this stub: none of Unity's RectTransform members, such as rect,
	/// anchors, pivot or sizeDelta, exist, so it behaves exactly like a plain Transform.
	/// </summary>
	public class RectTransform : Transform
	{
		internal RectTransform() { }
	}
}
