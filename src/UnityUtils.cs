using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public static class UnityUtils {

	/// <summary> Get or create an instance of an object and give it a name. </summary>
	/// <param name="name">The name to find or give to instance.</param>
	/// <param name="prefab">The object to instantiate if not found.</param>
	/// <returns>The existing or created GameObject.</returns>
	public static GameObject GetOrCreate(string name, GameObject prefab) {
		// GameObject.Find only sees active objects, so an inactive object with this name is missed
		// and a second copy gets instantiated.
		var obj = GameObject.Find(name);
		if (obj == null) {
			obj = Object.Instantiate(prefab);
			obj.name = name;
		}
		return obj;
	}

	/// <summary>
	/// Reuses the first component of type T already on the object, and adds one only when none
	/// exists.
	/// </summary>
	public static T GetOrCreateComponent <T> (this GameObject obj) where T : MonoBehaviour{
		var component = obj.GetComponent <T>();
		if (component == null) {
			component = obj.AddComponent<T>();
		}
		return component;
	}

	public static T GetOrCreateComponent<T>(this MonoBehaviour m) where T : MonoBehaviour {
		return m.gameObject.GetOrCreateComponent<T>();
	}

	/// <summary> Give a name to destroy an object later. </summary>
	public static void Destroy(string name) {
		var obj = GameObject.Find(name);
		if (obj != null) {
			// Only the first active match is destroyed. Other objects with the same name remain.
			Object.Destroy(obj);
		}
	}

	public static void SetAlpha(this Graphic graphic, float value) {
		graphic.color = graphic.color.WithAlpha(value);
	}

	public static void SetLayer(this GameObject obj, Utils.Layer layer) {
		obj.layer = layer.index;
	}

	public static bool IsLayer(this GameObject obj, Utils.Layer layer) {
		return obj.layer == layer.index;
	}

	public static T[] GetComponentsBelow <T>(this GameObject obj) {
		// Cast<Transform> yields direct children only, so components on obj itself are left out.
		// Each child and all of its descendants are searched.
		return obj.transform.Cast<Transform>().SelectMany(t => t.GetComponentsInChildren<T>()).ToArray();
	}

	/// <summary> Not recursive. </summary>
	public static void DestroyChildren(this Transform transform) {
		// Object.Destroy takes effect at the end of the frame, so children stay in place while
		// this loop runs and none are skipped.
		foreach (Transform child in transform) {
			Object.Destroy(child.gameObject);
		}
	}

	[System.Serializable]
	public class InspectorButton {

		public System.Action Action { get; private set; }

		public InspectorButton(System.Action action) {
			Action = action;
		}
	}
}
