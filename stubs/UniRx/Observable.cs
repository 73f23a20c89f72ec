// Replacement for UniRx: Observable, the factories and operators the game calls, each handed on to
// System.Reactive. Time-based operators run on Scheduler.MainThread (engine time), as UniRx does in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using Rx = System.Reactive.Linq.Observable;
using RxC = System.Reactive.Concurrency;
using RxD = System.Reactive.Disposables;

namespace UniRx {
	public static class Observable {
		static RxC.IScheduler Main => Scheduler.MainThread.Rx();

		// Factories
		public static IObservable<T> Return<T>(T value) => Rx.Return(value);
		public static IObservable<Unit> ReturnUnit() => Rx.Return(Unit.Default);
		/// <summary>Runs action on the scheduler at once (hot), then gives one Unit and completes.</summary>
		public static IObservable<Unit> Start(Action action, IScheduler scheduler) =>
			Rx.Select(Rx.Start(action, scheduler.Rx()), _ => Unit.Default);
		public static IObservable<T> ToObservable<T>(this IEnumerable<T> source) => Rx.ToObservable(source, RxC.ImmediateScheduler.Instance);

		// Operators
		public static IObservable<T> AsObservable<T>(this IObservable<T> source) => Rx.AsObservable(source);
		public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) => Rx.Select(source, _ => Unit.Default);
		/// <summary>Ends the stream quietly (completes) on an error.</summary>
		public static IObservable<T> CatchIgnore<T>(this IObservable<T> source) => Rx.Catch(source, Rx.Empty<T>());
		public static IObservable<R> CombineLatest<T1, T2, R>(this IObservable<T1> first, IObservable<T2> second, Func<T1, T2, R> selector) =>
			Rx.CombineLatest(first, second, selector);
		/// <summary>When source completes, continues with the stream made from its last value.</summary>
		public static IObservable<R> ContinueWith<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector) =>
			Rx.SelectMany(Rx.TakeLast(source, 1), selector);
		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) => Rx.Do(source, onNext);
		public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError) => Rx.Do(source, _ => { }, onError);
		/// <summary>The first value, then completes; an error if source completes empty.</summary>
		public static IObservable<T> First<T>(this IObservable<T> source) => Rx.FirstAsync(source);
		public static IObservable<T> Merge<T>(this IObservable<T> source, params IObservable<T>[] others) => Rx.Merge(others.Prepend(source));
		/// <summary>Delivers values, errors and completion through Engine.Post: all those raised before a frame run at its start, in order.</summary>
		public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) =>
			Rx.Create<T>(observer => {
				var stopped = new RxD.BooleanDisposable();
				void Post(Action a) => UnityEngine.Engine.Post(() => { if (!stopped.IsDisposed) a(); });
				var subscription = System.ObservableExtensions.Subscribe(source,
					x => Post(() => observer.OnNext(x)), e => Post(() => observer.OnError(e)), () => Post(observer.OnCompleted));
				return RxD.StableCompositeDisposable.Create(subscription, stopped);
			});
		/// <summary>On a TException, calls onError and subscribes again after delay, at most retryCount times; then the error goes on.</summary>
		public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError, int retryCount, TimeSpan delay)
			where TException : Exception =>
			Rx.Defer(() => {
				var retries = 0;
				IObservable<T> attempt = null;
				attempt = Rx.Catch(source, (TException e) => {
					onError(e);
					return retries++ < retryCount ? Rx.DelaySubscription(attempt, delay, Main) : Rx.Throw<T>(e);
				});
				return attempt;
			});
		public static IObservable<A> Scan<T, A>(this IObservable<T> source, A seed, Func<A, T, A> accumulator) => Rx.Scan(source, seed, accumulator);
		public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector) => Rx.SelectMany(source, selector);
		public static IObservable<R> Select<T, R>(this IObservable<T> source, Func<T, R> selector) => Rx.Select(source, selector);
		public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);
		/// <summary>Gives a value once source has been quiet for dueTime of engine time.</summary>
		public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Throttle(source, dueTime, Main);
		/// <summary>A TimeoutException when no value or end comes within dueTime of engine time.</summary>
		public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Timeout(source, dueTime, Main);
		public static IObservable<IList<T>> ToList<T>(this IObservable<T> source) => Rx.ToList(source);
		public static ReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source) =>
			new ReadOnlyReactiveProperty<T>(source);
		public static ReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source, T initialValue) =>
			new ReadOnlyReactiveProperty<T>(source, initialValue);
		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
		public static IObservable<R> Zip<T1, T2, T3, R>(this IObservable<T1> first, IObservable<T2> second, IObservable<T3> third,
			Func<T1, T2, T3, R> selector) => Rx.Zip(first, second, third, selector);

		// Subscribe: without onError, an error is thrown where it is raised.
		public static IDisposable Subscribe<T>(this IObservable<T> source) => System.ObservableExtensions.Subscribe(source);
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
			System.ObservableExtensions.Subscribe(source, onNext);
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) =>
			System.ObservableExtensions.Subscribe(source, onNext, onError);
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted) =>
			System.ObservableExtensions.Subscribe(source, onNext, onError, onCompleted);
	}
}
