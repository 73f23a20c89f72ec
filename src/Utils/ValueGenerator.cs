using System;
using UnityEngine;

namespace Utils {
	/// <summary>
	/// Generators for the decorators and coin cascades: one value gives a constant, a range gives a
	/// uniform random value in it (both ends included).
	/// </summary>
	public static class ValueGenerator {
		public static IntGenerator For(int value) {
			return new IntGen(() => value);
		}

		public static IntGenerator For(int min, int max) {
			return new IntGen(() => UnityEngine.Random.Range(min, max + 1));
		}

		public static FloatGenerator For(float value) {
			return new FloatGen(() => value);
		}

		public static FloatGenerator For(float min, float max) {
			return new FloatGen(() => UnityEngine.Random.Range(min, max));
		}

		/// <summary> x from minX to maxX, y from minY to maxY. </summary>
		public static Vector2Generator ForVector(float minX, float minY, float maxX, float maxY) {
			var x = For(minX, maxX);
			var y = For(minY, maxY);
			return new Vector2Gen(() => new Vector2(x.Next(), y.Next()));
		}

		class IntGen : IntGenerator {
			readonly Func<int> next;
			public IntGen(Func<int> next) { this.next = next; }
			public int Next() { return next(); }
		}

		class FloatGen : FloatGenerator {
			readonly Func<float> next;
			public FloatGen(Func<float> next) { this.next = next; }
			public float Next() { return next(); }
		}

		class Vector2Gen : Vector2Generator {
			readonly Func<Vector2> next;
			public Vector2Gen(Func<Vector2> next) { this.next = next; }
			public Vector2 Next() { return next(); }
		}
	}
}
