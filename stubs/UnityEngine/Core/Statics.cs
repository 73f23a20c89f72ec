// Stand-in for the Unity engine's static services: Time, Input (keys and touches), Screen,
// Application, SystemInfo, Debug (to the console), LayerMask, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	/// <summary>Set by Engine.Step: deltaTime is the step's delta times timeScale.</summary>
	public static class Time
	{
		internal static double timeD, levelD;
		public static float deltaTime { get; internal set; }
		public static float time => (float)timeD;
		public static float timeSinceLevelLoad => (float)levelD;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		internal static void Advance(float delta) {
			frameCount++;
			deltaTime = delta * timeScale;
			timeD += deltaTime;
			levelD += deltaTime;
		}

		internal static void Reset() {
			timeD = levelD = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Keys pressed or released (Engine.PressKey/ReleaseKey) since the last frame show as
	/// down/up during the next frame only; the pointer (Engine.Pointer*) shows as touch 0.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(),
			nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static readonly Queue<Touch> touchEvents = new Queue<Touch>();
		static Touch? touch;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		public static Touch[] touches => touch.HasValue ? new[] { touch.Value } : new Touch[0];
		public static int touchCount => touch.HasValue ? 1 : 0;

		internal static void Press(KeyCode key) { if (held.Add(key)) nextDown.Add(key); }
		internal static void Release(KeyCode key) { if (held.Remove(key)) nextUp.Add(key); }
		internal static void QueueTouch(Vector2 position, TouchPhase phase) =>
			touchEvents.Enqueue(new Touch { fingerId = 0, position = position, phase = phase });

		/// <summary>One pointer event a frame; a held pointer without news is Stationary.</summary>
		internal static void NextFrame() {
			down.Clear(); down.UnionWith(nextDown); nextDown.Clear();
			up.Clear(); up.UnionWith(nextUp); nextUp.Clear();
			if (touchEvents.Count > 0) touch = touchEvents.Dequeue();
			else if (touch.HasValue && touch.Value.phase >= TouchPhase.Ended) touch = null;
			else if (touch.HasValue) touch = new Touch { position = touch.Value.position, phase = TouchPhase.Stationary };
		}

		internal static void Reset() {
			foreach (var s in new[] { held, down, up, nextDown, nextUp }) s.Clear();
			touchEvents.Clear();
			touch = null;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>The pretend screen, 1920x1080 unless the host sets another.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static Resolution currentResolution => new Resolution { width = width, height = height };
	}

	public static class Application
	{
		static string persistent = Path.Combine(Path.GetTempPath(), "game-data");
		static string data = Path.Combine(Path.GetTempPath(), "game-data", "Assets");

		/// <summary>Set by the host.</summary>
		public static string version { get; set; } = "1.0";
		/// <summary>Settable; defaults to a folder under the system temp dir, created when read.</summary>
		public static string persistentDataPath { get => Existing(persistent); set => persistent = value; }
		public static string dataPath { get => Existing(data); set => data = value; }

		static string Existing(string dir) { Directory.CreateDirectory(dir); return dir; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static string deviceModel => "PC";
		/// <summary>Settable; defaults to a value derived from the machine name.</summary>
		public static string deviceUniqueIdentifier { get; set; } =
			((uint)Environment.MachineName.GetHashCode()).ToString("x8") + "0000000000000000";
	}

	/// <summary>Log lines go to the console as they happen.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		/// <summary>"Default" is 0; other names get 8, 9, ... on first use.</summary>
		public static int NameToLayer(string layerName) {
			if (!layers.TryGetValue(layerName, out var n)) layers[layerName] = n = layers.Count + 7;
			return n;
		}
	}

	/// <summary>Adding a component first adds the components it requires, if missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
