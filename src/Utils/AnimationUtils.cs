/*
 * Factories for DOTween sequences: a punch scale in a randomly chosen direction, a numeral
 * scramble towards a final string, a looping colour flash and an instant colour set. Each call
 * returns a new Sequence that callers can chain, play or kill.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

namespace Utils
{
	public static class AnimationUtils
	{
		/// <summary>
		/// One of these scale offsets is picked at random for each Punch.
		/// </summary>
		public static readonly Vector3[] Punches = new[] {
			new Vector3(-0.2f, +0.6f, 0f),
			new Vector3(+0.6f, -0.2f, 0f),
			new Vector3(+0.4f, +0.4f, 0f)
		};

		public static Sequence Punch(Transform t, float duration)
		{
			// The punch uses vibrato 3 and elasticity 0.5.
			return TweenSettingsExtensions.Append(DOTween.Sequence(), ShortcutExtensions.DOPunchScale(t, Punches.Random(), duration, 3, 0.5f));
		}

		public static Sequence ScrambleNumbers(Text t, string end, float duration)
		{
			return TweenSettingsExtensions.Append(DOTween.Sequence(),
				ShortcutExtensions46.DOText(t, end, duration, false, ScrambleMode.Numerals, null));
		}

		public static Sequence ColorFlash(Text t, Color start, Color end, float delay, int loops)
		{
			// One loop sets start, waits delay, sets end and waits delay again. With delay 0.1 and
			// loops 3, the flashing lasts 0.6 s and ends on end.
			return TweenSettingsExtensions.SetLoops(TweenSettingsExtensions.AppendInterval(
					TweenSettingsExtensions.AppendCallback(
						TweenSettingsExtensions.AppendInterval(
							TweenSettingsExtensions.AppendCallback(
								DOTween.Sequence(), () => t.color = start), delay),
						() => t.color = end), delay), loops);
		}

		public static Sequence SetColor(Text t, Color end)
		{
			return TweenSettingsExtensions.AppendCallback(DOTween.Sequence(), () => t.color = end);
		}
	}
}
