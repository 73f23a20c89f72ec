using System;
using UnityEngine;

namespace Assets.Scripts.Utils {
	public static class Constructors {
		/// <summary> Makes a copy of prefab under parent and returns its T. </summary>
		public static Func<T> FromPrefabComponent<T>(GameObject parent, GameObject prefab) where T : Component {
			return () => {
				var obj = UnityEngine.Object.Instantiate(prefab);
				obj.transform.SetParent(parent.transform, false);
				return obj.GetComponent<T>();
			};
		}
	}
}
