// Stand-in for the Unity engine's Resources: a GameObject comes from the prefabs the host registered
// (Engine.RegisterPrefab); a TextAsset from the file "X.txt", "X.bytes" or "X" under
// Engine.ResourcesFolder; any other asset is a blank placeholder named after the path's last part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		/// <summary>The same asset each time until unloaded; null if there is none.</summary>
		public static Object Load(string path, Type type) {
			if (type == typeof(GameObject)) return prefabs.TryGetValue(path, out var prefab) ? prefab : null;
			if (assets.TryGetValue((path, type), out var asset) && asset) return asset;
			if (type == typeof(TextAsset)) {
				var file = new[] { ".txt", ".bytes", "" }.Select(ext => Path.Combine(Engine.ResourcesFolder, path + ext)).FirstOrDefault(File.Exists);
				if (file == null) return null;
				asset = new TextAsset(File.ReadAllBytes(file));
			} else {
				asset = (Object)Activator.CreateInstance(type, true);
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return assets[(path, type)] = asset;
		}

		public static void UnloadAsset(Object assetToUnload) {
			foreach (var key in assets.Where(p => p.Value == assetToUnload).Select(p => p.Key).ToArray()) assets.Remove(key);
		}

		internal static void Reset() {
			prefabs.Clear();
			assets.Clear();
		}
	}
}
