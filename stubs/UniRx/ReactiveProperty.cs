// Replacement for UniRx: ReactiveProperty and ReadOnlyReactiveProperty, a current value that observers
// get on subscribing and then on every change (an equal value is no change).
using System;
using System.Collections.Generic;
using RxS = System.Reactive.Subjects;

namespace UniRx {
	public interface IReadOnlyReactiveProperty<T> : IObservable<T> { }

	public class ReadOnlyReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable {
		readonly RxS.Subject<T> changes = new RxS.Subject<T>();
		IDisposable source;
		T value;

		protected ReadOnlyReactiveProperty() { }

		/// <summary>Subscribes to source at once; no value until source gives one.</summary>
		public ReadOnlyReactiveProperty(IObservable<T> source) { Connect(source); }

		public ReadOnlyReactiveProperty(IObservable<T> source, T initialValue) {
			Set(initialValue, true);
			Connect(source);
		}

		void Connect(IObservable<T> source) {
			this.source = System.ObservableExtensions.Subscribe(source, x => Set(x, false), changes.OnError, changes.OnCompleted);
		}

		public T Value => value;
		public bool HasValue { get; private set; }

		protected void Set(T newValue, bool force) {
			if (HasValue && !force && EqualityComparer<T>.Default.Equals(value, newValue)) return;
			value = newValue;
			HasValue = true;
			changes.OnNext(newValue);
		}

		public IDisposable Subscribe(IObserver<T> observer) {
			if (HasValue) observer.OnNext(value);
			return changes.Subscribe(observer);
		}

		/// <summary>Stops following the source and completes the observers.</summary>
		public void Dispose() {
			source?.Dispose();
			changes.OnCompleted();
		}
	}

	public class ReactiveProperty<T> : ReadOnlyReactiveProperty<T> {
		public ReactiveProperty(T initialValue) { Set(initialValue, true); }

		public new T Value { get => base.Value; set => Set(value, false); }
	}
}
