// Stand-in for the Unity engine's Object: base of every engine object. Instantiate clones (a whole
// hierarchy for GameObjects and components), Destroy takes effect at the end of the frame, and a
// destroyed object compares equal to null and tests false.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed, pendingDestroy;
		[NonSerialized] string objName = "";

		public virtual string name { get => objName; set => objName = value; }

		public int GetInstanceID() => id;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b) {
			if (ReferenceEquals(a, null)) return !Alive(b);
			if (ReferenceEquals(b, null)) return !Alive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Copy of a plain asset (Material, Texture...): a memberwise copy named "X(Clone)".</summary>
		internal virtual Object CloneAsset() {
			var copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			copy.pendingDestroy = false;
			copy.name = name + "(Clone)";
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static Object Instantiate(Object original) {
			if (original is GameObject g) return Cloner.Clone(g, null);
			if (original is Component c) return Cloner.CloneFor(c);
			return original.CloneAsset();
		}

		/// <summary>Destroys the object (a GameObject with its children, a component, or an asset) at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (!Alive(obj) || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			Engine.pendingDestroy.Add(obj);
		}

		/// <summary>Keeps the object's root out of scene unloading.</summary>
		public static void DontDestroyOnLoad(Object obj) {
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) return;
			var root = go.transform.root.gameObject;
			bool was = root.Live;
			root.sceneData = SceneManagement.SceneManager.dontDestroy;
			if (!was && root.Live) Engine.Activate(root);
		}
	}
}
