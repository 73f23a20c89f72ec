using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Scripts.Utils;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The engine's part: builds the world (Boot), then runs commands (Run) read one a line from
	/// standard input. Frames advance by Delta: for `wait`, and one frame after each input command
	/// (key, hold, release, click, tap, swipe, type, set), so the game sees it. `show` and `quit`
	/// take no time.
	/// </summary>
	public static class Program {
		public const float Delta = 1f / 30f;
		/// <summary> Where the game keeps its files unless LORVERO_DATA names another folder. </summary>
		public static readonly string DefaultDataPath = Path.Combine(Path.GetTempPath(), "lorvero-host");
		static readonly Vector2 Center = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);

		/// <summary> Arguments: a tool scene to start in (PurchaseTest, GradientPanel); --offline: the server is unreachable. </summary>
		public static int Main(string[] args) {
			PlayFabServer.Unreachable = args.Contains("--offline");
			Boot(args.FirstOrDefault(a => !a.StartsWith("--")));
			string line;
			while ((line = Console.ReadLine()) != null && Run(line)) { }
			return 0;
		}

		/// <summary>
		/// A fresh world: version, data folder, prefabs and scenes, then the base scene (or the named
		/// tool scene), stepped for a second so startup reaches its first screen. The data folder is
		/// dataPath, else LORVERO_DATA, else DefaultDataPath.
		/// </summary>
		public static void Boot(string toolScene = null, string dataPath = null) {
			Engine.Reset();
			// AppCon adds the Color32 surrogate on every start; a selector takes a type once.
			DiskPersistenceHelper.SurrogateSelector.RemoveSurrogate(typeof(Color32), DiskPersistenceHelper.AllContexts);
			Application.version = "1020304";
			Application.persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable("LORVERO_DATA") ?? DefaultDataPath;
			// The project's layer settings: the body, axe and coins (Default) meet each other and the
			// obstacles; the screen box meets only thrown debris (Ballistic), for CameraPhysics.
			var layers = new[] { "Default", "Player", "Obstacle", "Stanza", "Screen", "Ballistic" };
			var meet = new[] { "Default Default", "Default Obstacle", "Screen Ballistic" };
			foreach (var a in layers)
				foreach (var b in layers)
					Physics2D.IgnoreLayerCollision(Layout.LayerOf(a), Layout.LayerOf(b), !meet.Contains(a + " " + b) && !meet.Contains(b + " " + a));
			Layout.Roots.Clear();
			PrefabLayouts.RegisterAll();
			Scenes.RegisterAll();
			if (toolScene == null) Engine.LoadBase();
			else SceneManager.LoadSceneAsync(toolScene);
			Wait(1f);
		}

		public static void Wait(float seconds) {
			for (var t = 0f; t < seconds - Delta / 2; t += Delta) Engine.Step(Delta);
		}

		/// <summary> Runs one command line; false on quit. Blank lines and lines starting with # are skipped. </summary>
		public static bool Run(string line) {
			var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			var arg = words.Length > 1 ? words[1].Trim() : "";
			try {
				if (!Execute(words[0], arg)) return false;
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException) {
				Console.WriteLine("? " + e.Message);
			}
			return true;
		}

		static bool Execute(string command, string arg) {
			switch (command) {
				case "quit":
					return false;
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					return true;
				case "show":
					foreach (var l in Screen()) Console.WriteLine(l);
					return true;
				case "key":
					Engine.PressKey(Key(arg));
					Engine.ReleaseKey(Key(arg));
					break;
				case "hold":
				case "release":
					if (Enum.TryParse(arg, true, out KeyCode key)) {
						if (command == "hold") Engine.PressKey(key); else Engine.ReleaseKey(key);
					} else if (command == "hold") Engine.PointerDown(Find(arg), Center);
					else Engine.PointerUp(Find(arg), Center);
					break;
				case "click":
					if (!Engine.Click(Find(arg))) throw new InvalidOperationException(arg + " takes no click");
					break;
				case "tap":
					var target = Find(arg);
					Engine.PointerDown(target, Center);
					Engine.PointerUp(target, Center);
					break;
				case "swipe":
					Swipe(Find(First(arg, out var direction)), direction);
					break;
				case "type":
					Get<InputField>(First(arg, out var text)).EndEdit(text);
					break;
				case "set":
					Get<Slider>(First(arg, out var value)).value = float.Parse(value, CultureInfo.InvariantCulture);
					break;
				default:
					throw new ArgumentException("unknown command " + command);
			}
			Engine.Step(Delta);
			return true;
		}

		/// <summary> The texts (not empty) of the active Text components, "name: text", roots in build order. </summary>
		public static List<string> Screen() {
			Layout.Roots.RemoveAll(r => r == null);
			return Layout.Roots.Where(r => r.activeInHierarchy)
				.SelectMany(r => r.GetComponentsInChildren<Text>())
				.Where(t => t.enabled && t.text != "")
				.Select(t => t.name + ": " + t.text.Replace("\n", " / "))
				.ToList();
		}

		/// <summary> Pointer down, two drags of 100 pixels that way, and up, all on the object. </summary>
		static void Swipe(GameObject target, string direction) {
			var way = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down
				: direction == "left" ? Vector2.left : direction == "right" ? Vector2.right
				: throw new ArgumentException("swipe up, down, left or right");
			Engine.PointerDown(target, Center);
			Engine.PointerDrag(target, Center + way * 100f);
			Engine.PointerDrag(target, Center + way * 200f);
			Engine.PointerUp(target, Center + way * 200f);
		}

		/// <summary> The active object of that name or path ("GearPanel/HatGroup/ButtonGroup/Beanie"). </summary>
		static GameObject Find(string name) =>
			GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

		static T Get<T>(string name) =>
			Find(name).GetComponent<T>() ?? throw new ArgumentException(name + " has no " + typeof(T).Name);

		static KeyCode Key(string name) =>
			Enum.TryParse(name, true, out KeyCode key) ? key : throw new ArgumentException("no key " + name);

		/// <summary> The first word (an object name); rest gets what follows it. </summary>
		static string First(string arg, out string rest) {
			var parts = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			rest = parts.Length > 1 ? parts[1].Trim() : "";
			return parts.Length > 0 ? parts[0] : "";
		}
	}
}
