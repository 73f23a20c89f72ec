// Replacement for UniRx: CompositeDisposable and AddTo, which ties a subscription (or any disposable)
// to a CompositeDisposable or to the life of a component's GameObject.
using System;
using UnityEngine;
using RxD = System.Reactive.Disposables;

namespace UniRx {
	/// <summary>Clear disposes the held items and keeps accepting new ones; after Dispose, added items are disposed at once.</summary>
	public sealed class CompositeDisposable : IDisposable {
		readonly RxD.CompositeDisposable inner = new RxD.CompositeDisposable();
		public void Add(IDisposable item) => inner.Add(item);
		public void Clear() => inner.Clear();
		public void Dispose() => inner.Dispose();
	}

	public static class DisposableExtensions {
		public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable {
			container.Add(disposable);
			return disposable;
		}

		/// <summary>Disposes it when the component's GameObject is destroyed.</summary>
		public static T AddTo<T>(this T disposable, Component component) where T : IDisposable {
			var holder = component.gameObject.GetComponent<DisposeOnDestroy>();
			if (holder == null) holder = component.gameObject.AddComponent<DisposeOnDestroy>();
			holder.items.Add(disposable);
			return disposable;
		}
	}

	/// <summary>Hidden component that disposes what AddTo gave it when its GameObject is destroyed.</summary>
	internal sealed class DisposeOnDestroy : MonoBehaviour {
		internal readonly CompositeDisposable items = new CompositeDisposable();
		void OnDestroy() => items.Dispose();
	}
}
