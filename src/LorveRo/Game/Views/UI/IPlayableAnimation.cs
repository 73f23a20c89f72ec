using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using Utils;

namespace LorveRo.Game.Views.UI {
	public interface IPlayableAnimation {

		/// <summary>
		/// This returns an IEnumerator, so run it as a coroutine and call AnimationDone before the
		/// next Play.
		/// </summary>
		IEnumerator Play();

		/// <summary> Ready to play a new one! </summary>
		void AnimationDone();
	}
}
