// Stand-in for the Unity engine's UnityEvent, UnityEvent<T> and UnityAction: a plain list of listeners invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>A copy of this event (same runtime type) with its own copy of the listener list, for Instantiate.</summary>
		internal UnityEventBase Clone() {
			var copy = (UnityEventBase)MemberwiseClone();
			copy.CopyListeners();
			return copy;
		}
		private protected abstract void CopyListeners();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() {
			foreach (var l in listeners.ToArray()) l();
		}
		private protected override void CopyListeners() => listeners = new List<UnityAction>(listeners);
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) {
			foreach (var l in listeners.ToArray()) l(arg0);
		}
		private protected override void CopyListeners() => listeners = new List<UnityAction<T0>>(listeners);
	}
}
