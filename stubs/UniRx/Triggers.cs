// Replacement for UniRx: UniRx.Triggers.ObservableTriggerBase, the base of components that turn engine
// messages into streams and complete them when the GameObject is destroyed.
using UnityEngine;

namespace UniRx.Triggers {
	public abstract class ObservableTriggerBase : MonoBehaviour {
		protected void OnDestroy() => RaiseOnCompletedOnDestroy();

		protected abstract void RaiseOnCompletedOnDestroy();
	}
}
