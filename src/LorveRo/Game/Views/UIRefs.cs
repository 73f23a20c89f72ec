/*
 * Serializable group of UI references, so they can be assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using LorveRo.Meta;

namespace LorveRo.Game.Views {

	[System.Serializable]
	public struct UIRefs {
		public GameObject scoreDisplay;
		public ShoutUI shout;

		/// <summary> The tutorial box. </summary>
		public LorveRo.Game.Views.UI.TutorialUI tutorial;
	}
}
