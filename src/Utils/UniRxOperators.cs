using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Utils.UniRxOperators
{
	/// <summary>
	/// Waits for every source to end. Gives one Unit and completes when all have completed; if any
	/// failed, fails with the first error, but only after all have ended. No sources complete at once.
	/// </summary>
	public class WhenAllHoldErrorsObservable : IObservable<Unit>
	{
		readonly IObservable<Unit>[] sources;

		public WhenAllHoldErrorsObservable(IObservable<Unit>[] sources)
		{
			this.sources = sources;
		}

		public IDisposable Subscribe(IObserver<Unit> observer)
		{
			var gate = new object();
			var remaining = sources.Length;
			Exception error = null;
			Action<Exception> ended = e =>
			{
				lock (gate)
				{
					error = error ?? e;
					if (--remaining > 0)
					{
						return;
					}
				}
				if (error != null)
				{
					observer.OnError(error);
				}
				else
				{
					observer.OnNext(Unit.Default);
					observer.OnCompleted();
				}
			};
			var subscriptions = new CompositeDisposable();
			if (sources.Length == 0)
			{
				ended(null);
				return subscriptions;
			}
			foreach (var source in sources)
			{
				source.Subscribe(_ => { }, e => ended(e), () => ended(null)).AddTo(subscriptions);
			}
			return subscriptions;
		}
	}

	public static class SlidingWindowOperator
	{
		/// <summary>
		/// For each value, a completed stream of the last size values up to and including it (fewer
		/// at the start).
		/// </summary>
		public static IObservable<IObservable<T>> SlidingWindow<T>(this IObservable<T> source, int size)
		{
			return source
				.Scan(new T[0], (window, t) => window.Skip(window.Length + 1 - size).Concat(new[] { t }).ToArray())
				.Select(window => window.ToObservable());
		}
	}
}
