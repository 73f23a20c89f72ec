// Stand-in for the Unity engine's serializer, as Instantiate and AddComponent see it. Clones copy the
// serialized fields of components (public or [SerializeField]; every field of the engine's own
// component types), with references into the original hierarchy pointing into the clone, and
// [Serializable] classes, arrays and lists copied deeply. New components get an instance for each
// serialized field of a [Serializable] class type that is null (arrays and lists: empty ones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		static bool Engine(Type t) => t.Assembly == typeof(Object).Assembly;

		/// <summary>The fields the serializer handles, from the type up to (not including) `stop`.</summary>
		static FieldInfo[] SerializedFields(Type type) {
			if (cache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(Fields).Where(f => !f.IsInitOnly && !f.IsNotSerialized
					&& (Engine(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
			return cache[type] = list.ToArray();
		}

		static bool IsSerializableClass(Type t) =>
			t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t)
			&& !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !(t.Namespace ?? "").StartsWith("System");

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : null;

		/// <summary>What a new component's serialized fields hold before anything sets them.</summary>
		internal static void InitSerialized(object obj, int depth = 0) {
			if (depth > 7) return;
			foreach (var f in SerializedFields(obj.GetType())) {
				if (f.GetValue(obj) != null) continue;
				var t = f.FieldType;
				object v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
					: IsList(t) || IsSerializableClass(t) ? New(t) : null;
				if (v == null) continue;
				if (IsSerializableClass(t)) InitSerialized(v, depth + 1);
				f.SetValue(obj, v);
			}
		}

		/// <summary>Clone of the component's whole GameObject; returns the clone's matching component.</summary>
		internal static Component CloneFor(Component c) {
			var map = new Dictionary<Object, Object>();
			Clone(c.gameObject, map);
			return (Component)map[c];
		}

		internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
			map = map ?? new Dictionary<Object, Object>();
			var root = Shell(original, map);
			root.SetActive(original.template || original.activeSelf);
			root.name = original.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) Copy(c, pair.Value, map, 0);
			root.sceneData = SceneManagement.SceneManager.ForNewObject;
			if (root.Live) UnityEngine.Engine.Activate(root);
			return root;
		}

		/// <summary>The clone's objects and empty components, outside every scene until the copy is done.</summary>
		static GameObject Shell(GameObject original, Dictionary<Object, Object> map) {
			var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			g.sceneData = null;
			g.SetActive(original.activeSelf);
			var ot = original.transform;
			if (ot.GetType() != typeof(Transform)) g.SetTransform((Transform)Activator.CreateInstance(ot.GetType(), true));
			var t = g.transform;
			t.localPosition = ot.localPosition; t.localRotation = ot.localRotation; t.localScale = ot.localScale;
			map[original] = g;
			map[ot] = t;
			foreach (var c in original.components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in ot.children) {
				var cg = Shell(child.gameObject, map);
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static readonly object Skip = new object();

		static void Copy(object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (var f in SerializedFields(from.GetType())) {
				var v = Value(f.GetValue(from), map, depth);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		/// <summary>The value for the clone; Skip leaves the clone's own (what its constructor made).</summary>
		static object Value(object v, Dictionary<Object, Object> map, int depth) {
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case UnityEventBase e: return e.Clone();
				case string _: return v;
				case Delegate _: return Skip;
				case Array a: {
					var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(Element(a.GetValue(i), map, depth), i);
					return copy;
				}
			}
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum) return v;
			if (IsList(t)) {
				var copy = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) copy.Add(Element(e, map, depth));
				return copy;
			}
			bool deep = depth < 7 && (t.IsValueType
				? (t.Attributes & TypeAttributes.Serializable) != 0 && !Engine(t) && !(t.Namespace ?? "").StartsWith("System")
				: IsSerializableClass(t));
			if (!deep) return t.IsValueType ? v : Skip;
			var clone = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : New(t) ?? RuntimeHelpers.GetUninitializedObject(t);
			Copy(v, clone, map, depth + 1);
			return clone;
		}

		static object Element(object v, Dictionary<Object, Object> map, int depth) {
			var e = Value(v, map, depth);
			return e == Skip ? v : e;
		}
	}
}
