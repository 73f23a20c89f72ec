using System;

namespace Utils {
	public static class MathUtils {
		/// <summary> The vector of the given length at the given angle (radians, from +x). </summary>
		public static UnityEngine.Vector2 Vector2(float angle, float magnitude) {
			return new UnityEngine.Vector2((float) Math.Cos(angle) * magnitude, (float) Math.Sin(angle) * magnitude);
		}

		public static bool NearZero(this float f) {
			return Math.Abs(f) < 1e-6f;
		}
	}
}
