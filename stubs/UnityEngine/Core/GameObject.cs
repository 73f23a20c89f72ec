// Stand-in for the Unity engine's GameObject: a named, tagged node holding components, with an
// active flag, scene membership (of its root) and lookup by name or path.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Imitates a GameObject, a node whose component list starts with its Transform; a new
	/// transform type takes the old one's place and copies it. It is active only if it and every
	/// parent are active or registered as prefabs, and live, getting messages, only when also under
	/// a loaded root scene. SetActive and AddComponent call Engine only when that liveness changes
	/// or holds.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal SceneData sceneData;
		/// <summary>Registered prefab: kept outside every scene; its clones come out active.</summary>
		[NonSerialized] internal bool template;
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			sceneData = SceneManager.ForNewObject;
			Engine.objects.Add(this);
			SetTransform(new Transform());
			foreach (var t in components) AddComponent(t);
		}

		internal void SetTransform(Transform t) {
			t.go = this;
			if (transform != null) {
				components[components.IndexOf(transform)] = t;
				t.CopyFrom(transform);
				transform.destroyed = true;
			} else {
				components.Insert(0, t);
			}
			transform = t;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => ChainActive && SceneData != null;

		internal SceneData SceneData => transform.root.gameObject.sceneData;
		/// <summary>Components get their messages only in a loaded scene.</summary>
		internal bool Live => activeInHierarchy && SceneData.loaded;
		internal bool ChainActive => (active || template) && (transform.parent == null || transform.parent.gameObject.ChainActive);

		public void SetActive(bool value) {
			if (value == active) return;
			bool was = Live;
			active = value;
			if (!was && Live) Engine.Activate(this);
			else if (was && !Live) Engine.Deactivate(this, true);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return transform;
			if (typeof(RectTransform).IsAssignableFrom(type)) {
				if (!(transform is RectTransform)) SetTransform((Transform)Activator.CreateInstance(type, true));
				return transform;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in r.types)
					if (!typeof(Transform).IsAssignableFrom(req) && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			Cloner.InitSerialized(c);
			components.Add(c);
			if (Live) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list) {
			if (!includeInactive && !g.ChainActive) return;
			list.AddRange(g.GetComponents<T>());
			foreach (var child in g.transform.children) Collect(child.gameObject, includeInactive, list);
		}

		/// <summary>The first active object with that name, or a path of names such as "Views/GroundAxis/TreeLayer1".</summary>
		public static GameObject Find(string name) {
			var parts = name.TrimStart('/').Split('/');
			foreach (var g in Engine.objects.ToArray()) {
				if (g.name != parts[0] || !g.activeInHierarchy || (name.StartsWith("/") && g.transform.parent != null)) continue;
				var t = g.transform;
				for (int i = 1; t != null && i < parts.Length; i++) t = t.FindDirect(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
