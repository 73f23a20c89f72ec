// Replacement for DOTween: the DOTween entry point, the hidden per-frame updater, eases and
// scramble modes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, OutCubic, OutExpo, InBack, OutBack, OutBounce }

	public enum ScrambleMode { None, Numerals }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static Runner runner;

		/// <summary>Creates the hidden updater now instead of with the first tween.</summary>
		public static void Init() { EnsureRunner(); }

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) {
			return Add(new ValueTweener<float>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
		}

		/// <summary>Completes the tweens targeting target (sequences holding one included).</summary>
		public static int Complete(object target, bool withCallbacks = false) {
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (!t.killed && t.parent == null && t.Targets(target)) { t.DoComplete(withCallbacks); n++; }
			return n;
		}

		internal static T Add<T>(T t) where T : Tween {
			EnsureRunner();
			tweens.Add(t);
			return t;
		}

		internal static void Remove(Tween t) { tweens.Remove(t); }

		static void EnsureRunner() {
			if (runner != null) return;
			// A lost updater (engine reset) leaves tweens that nothing would run.
			tweens.Clear();
			var go = new GameObject("[DOTween]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}

		internal static void Update(float dt) {
			foreach (var t in tweens.ToArray()) {
				if (t.killed || t.parent != null) tweens.Remove(t);
				else if (t.TargetDestroyed) t.DoKill(false);
				else if (t.playing && !t.done) t.Advance(dt);
			}
		}

		internal static float Evaluate(Ease ease, float t) {
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
				case Ease.OutCubic: return 1f - MathF.Pow(1f - t, 3f);
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: return 1f + c3 * MathF.Pow(t - 1f, 3f) + c1 * MathF.Pow(t - 1f, 2f);
				default: // OutBounce
					const float n = 7.5625f, d = 2.75f;
					if (t < 1f / d) return n * t * t;
					if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
					if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
					t -= 2.625f / d; return n * t * t + 0.984375f;
			}
		}

		/// <summary>Hidden component that runs the tweens once a frame with the scaled delta time.</summary>
		sealed class Runner : MonoBehaviour
		{
			void Update() { DOTween.Update(Time.deltaTime); }
		}
	}
}
