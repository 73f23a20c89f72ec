// Stand-in for the Unity engine's Mathf (float maths helpers) and Random (a seedable shared generator).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;

		public static float Abs(float f) => MathF.Abs(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Round(float f) => MathF.Round(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static bool Approximately(float a, float b) =>
			MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), 1e-45f * 8f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) => rng = new System.Random(seed);
		/// <summary>A float in [0, 1].</summary>
		public static float value => (float)rng.NextDouble();
		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
		/// <summary>An int in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector2 insideUnitCircle {
			get {
				float angle = value * 2f * MathF.PI, r = MathF.Sqrt(value);
				return new Vector2(MathF.Cos(angle) * r, MathF.Sin(angle) * r);
			}
		}
	}
}
