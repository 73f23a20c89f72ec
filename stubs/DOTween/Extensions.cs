// Replacement for DOTween: the settings, control and shortcut extension methods the game calls.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
	/// <summary>How a text tween fills the characters it has not revealed yet.</summary>
	public struct StringOptions
	{
		public ScrambleMode scrambleMode;
	}
}

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
		/// <summary>-1 loops forever (once when nested in a sequence).</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		/// <summary>The end value is added to the start value.</summary>
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }

		public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t); return s; }
		/// <summary>Starts with the tween appended or joined last.</summary>
		public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.lastInsert, t); return s; }
		public static Sequence AppendCallback(this Sequence s, Action callback) { s.InsertCallback(s.duration, callback); return s; }
		public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { if (!t.killed) t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
		public static bool IsPlaying(this Tween t) { return !t.killed && t.playing && !t.done; }

		/// <summary>Rewinds to the start and plays.</summary>
		public static void Restart(this Tween t, bool includeDelay = true) {
			if (t.killed || t.parent != null) return;
			t.Reset();
			t.playing = true;
		}

		/// <summary>Goes to the end; a sequence's callbacks run only withCallbacks.</summary>
		public static void Complete(this Tween t, bool withCallbacks = false) { t.DoComplete(withCallbacks); }

		public static void Kill(this Tween t, bool complete = false) { t.DoKill(complete); }
	}

	public static class ShortcutExtensions
	{
		internal static readonly Func<float, float, float, float> LerpF = (a, b, t) => a + (b - a) * t;
		internal static readonly Func<float, float, float> AddF = (a, b) => a + b;
		static readonly Func<Vector3, Vector3, Vector3> AddV = (a, b) => a + b;

		public static Tweener DOFade(this AudioSource a, float endValue, float duration) {
			return DOTween.Add(new ValueTweener<float>(a, () => a.volume, v => a.volume = v, endValue, duration, LerpF, AddF));
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) {
			return DOTween.Add(new ValueTweener<Vector3>(t, () => t.localPosition, p => t.localPosition = p, endValue, duration, Vector3.LerpUnclamped, AddV));
		}

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) { return LocalMoveAxis(t, 0, endValue, duration); }
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) { return LocalMoveAxis(t, 1, endValue, duration); }

		static Tweener LocalMoveAxis(Transform t, int axis, float endValue, float duration) {
			return DOTween.Add(new ValueTweener<float>(t, () => t.localPosition[axis],
				v => { var p = t.localPosition; p[axis] = v; t.localPosition = p; }, endValue, duration, LerpF, AddF));
		}

		/// <summary>Swings the scale vibrato times towards punch and back, fading to the start.</summary>
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
			return DOTween.Add(new ValueTweener<Vector3>(t, () => t.localScale, s => t.localScale = s, punch, duration,
				(s, p, x) => s + p * Wave(x, vibrato, elasticity), null)).SetEase(Ease.Linear);
		}

		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
			return DOTween.Add(new ValueTweener<Quaternion>(t, () => t.localRotation, r => t.localRotation = r, Quaternion.identity, duration,
				(s, _, x) => s * Quaternion.Euler(punch * Wave(x, vibrato, elasticity)), null)).SetEase(Ease.Linear);
		}

		// Decaying oscillation: 0 at both ends; elasticity (0..1) scales the swings past the start.
		static float Wave(float x, int vibrato, float elasticity) {
			float s = MathF.Sin(MathF.PI * vibrato * x);
			return (1f - x) * (s < 0 ? s * Mathf.Clamp01(elasticity) : s);
		}

		/// <summary>Jumps the local position around on x and y, vibrato times a second, fading out.</summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10) {
			int n = Math.Max(2, (int)(vibrato * duration));
			var points = new Vector3[n + 1];
			for (int i = 1; i < n; i++) {
				float a = UnityEngine.Random.Range(0f, 2f * MathF.PI);
				points[i] = new Vector3(MathF.Cos(a), MathF.Sin(a)) * strength * (1f - (float)i / n);
			}
			return DOTween.Add(new ValueTweener<Vector3>(t, () => t.localPosition, p => t.localPosition = p, Vector3.zero, duration,
				(s, _, x) => {
					float f = Mathf.Clamp01(x) * n;
					int i = Math.Min((int)f, n - 1);
					return s + Vector3.LerpUnclamped(points[i], points[i + 1], f - i);
				}, null)).SetEase(Ease.Linear);
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this Graphic g, float endValue, float duration) {
			return DOTween.Add(new ValueTweener<float>(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; },
				endValue, duration, ShortcutExtensions.LerpF, ShortcutExtensions.AddF));
		}

		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) {
			return DOTween.Add(new ValueTweener<float>(g, () => g.alpha, a => g.alpha = a,
				endValue, duration, ShortcutExtensions.LerpF, ShortcutExtensions.AddF));
		}

		/// <summary>
		/// Reveals endValue from the left. The rest shows the start text or, with a scramble mode,
		/// random characters of that mode up to endValue's length.
		/// </summary>
		public static Tweener DOText(this Text text, string endValue, float duration, bool richTextEnabled = true,
				ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) {
			var o = new StringOptions { scrambleMode = scrambleMode };
			return DOTween.Add(new ValueTweener<string>(text, () => text.text, s => text.text = s, endValue, duration,
				(s, e, x) => TextAt(s ?? "", e ?? "", x, o), null));
		}

		static string TextAt(string start, string end, float x, StringOptions o) {
			int n = x >= 1f ? end.Length : Math.Clamp((int)(x * end.Length), 0, end.Length);
			if (o.scrambleMode == ScrambleMode.None) return end.Substring(0, n) + (start.Length > n ? start.Substring(n) : "");
			var r = new char[end.Length - n];
			for (int i = 0; i < r.Length; i++) r[i] = (char)('0' + UnityEngine.Random.Range(0, 10));
			return end.Substring(0, n) + new string(r);
		}
	}
}
