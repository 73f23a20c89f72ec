// Stand-in for the Unity engine's scene management: scenes the host registers (Engine.RegisterScene)
// are built by their callback; LoadSceneAsync builds one over a few frames and unloads the scene
// loaded before it (the base scene, index 0, stays). Objects made while a scene is built belong to
// it; objects made later belong to the active (most recently loaded) scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A scene load in progress.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal SceneManagement.SceneData scene;
		internal int frames;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	internal class SceneData
	{
		public int index;
		public string name;
		public Action build;
		public bool loaded;
	}

	public struct Scene
	{
		readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }
		public int buildIndex => data?.index ?? -1;
	}

	public static class SceneManager
	{
		const int LoadFrames = 3;
		static readonly List<SceneData> registered = new List<SceneData>();
		static readonly List<SceneData> loaded = new List<SceneData>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static SceneData building, active;
		internal static readonly SceneData dontDestroy = new SceneData { index = -1, name = "DontDestroyOnLoad", loaded = true };

		/// <summary>The scene a new object goes to: the one being built, else the active one (none before the first load).</summary>
		internal static SceneData ForNewObject => building ?? active;

		public static int sceneCount => loaded.Count;
		public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Load(registered.FirstOrDefault(s => s.index == sceneBuildIndex), sceneBuildIndex.ToString());
		public static AsyncOperation LoadSceneAsync(string sceneName) => Load(registered.FirstOrDefault(s => s.name == sceneName), sceneName);

		static AsyncOperation Load(SceneData reg, string what) {
			if (reg == null) {
				Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been registered.");
				return null;
			}
			var op = new AsyncOperation { scene = reg };
			loads.Add(op);
			return op;
		}

		internal static void Register(int index, string name, Action build) {
			registered.RemoveAll(s => s.index == index && s.name == name);
			registered.Add(new SceneData { index = index, name = name, build = build });
		}

		/// <summary>Each frame moves the first pending load on; on its last frame the old scene goes and the new one is built.</summary>
		internal static void Advance() {
			if (loads.Count == 0) return;
			var op = loads[0];
			op.progress = Math.Min(0.9f, ++op.frames * 0.3f);
			if (op.frames < LoadFrames) return;
			loads.RemoveAt(0);
			foreach (var old in loaded.Where(s => s.index != 0).ToArray()) Unload(old);
			Build(op.scene);
			op.progress = 1f;
			op.isDone = true;
		}

		internal static void LoadBase() {
			var reg = registered.FirstOrDefault(s => s.index == 0) ?? throw new InvalidOperationException("No scene registered with build index 0.");
			Build(reg);
		}

		/// <summary>Builds a new instance of the registered scene; Awake/OnEnable run after the whole scene exists.</summary>
		static void Build(SceneData reg) {
			var scene = new SceneData { index = reg.index, name = reg.name };
			building = scene;
			try { reg.build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building = null; }
			scene.loaded = true;
			loaded.Add(scene);
			active = scene;
			Time.levelD = 0;
			foreach (var root in Roots(scene)) Engine.Activate(root);
		}

		static void Unload(SceneData scene) {
			foreach (var root in Roots(scene)) Engine.DestroyNow(root);
			scene.loaded = false;
			loaded.Remove(scene);
			if (active == scene) active = loaded.LastOrDefault();
		}

		static GameObject[] Roots(SceneData scene) =>
			Engine.objects.Where(g => g.transform.parent == null && g.sceneData == scene && !g.destroyed).ToArray();

		internal static void Reset() {
			registered.Clear();
			loaded.Clear();
			loads.Clear();
			building = active = null;
		}
	}
}
