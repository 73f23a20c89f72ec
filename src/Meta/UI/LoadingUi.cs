using UnityEngine;

namespace Meta.UI
{
	/// <summary>
	/// The loading panel: shown before a scene loads, hidden after. It starts shown, for the first
	/// load at startup.
	/// </summary>
	public class LoadingUi : MonoBehaviour
	{
		public void Show(Scene scene)
		{
			gameObject.SetActive(true);
		}

		public void Hide(Scene scene)
		{
			gameObject.SetActive(false);
		}
	}
}
