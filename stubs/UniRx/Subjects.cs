// Replacement for UniRx: the subjects, each a thin wrapper over System.Reactive's subject of the same name.
using System;
using RxS = System.Reactive.Subjects;

namespace UniRx {
	public interface ISubject<in TSource, out TResult> : IObserver<TSource>, IObservable<TResult> { }

	public interface ISubject<T> : ISubject<T, T> { }

	public abstract class SubjectBase<T> : ISubject<T>, IDisposable {
		internal readonly RxS.SubjectBase<T> inner;
		internal SubjectBase(RxS.SubjectBase<T> inner) { this.inner = inner; }
		public void OnNext(T value) => inner.OnNext(value);
		public void OnError(Exception error) => inner.OnError(error);
		public void OnCompleted() => inner.OnCompleted();
		public IDisposable Subscribe(IObserver<T> observer) => inner.Subscribe(observer);
		public void Dispose() => inner.Dispose();
	}

	public sealed class Subject<T> : SubjectBase<T> {
		public Subject() : base(new RxS.Subject<T>()) { }
	}

	/// <summary>Keeps the last value and gives it, with the completion, to every observer once completed.</summary>
	public sealed class AsyncSubject<T> : SubjectBase<T> {
		public AsyncSubject() : base(new RxS.AsyncSubject<T>()) { }
	}

	public sealed class ReplaySubject<T> : SubjectBase<T> {
		public ReplaySubject(int bufferSize) : base(new RxS.ReplaySubject<T>(bufferSize)) { }
	}

	public sealed class BehaviorSubject<T> : SubjectBase<T> {
		public BehaviorSubject(T defaultValue) : base(new RxS.BehaviorSubject<T>(defaultValue)) { }
		public T Value => ((RxS.BehaviorSubject<T>) inner).Value;
	}
}
