using System;
using UniRx;

/// <summary>
/// Helpers over UniRx streams.
/// </summary>
public static class UniRxUtils
{
	/// <summary>
	/// Signals a Unit stream, e.g. events.PlayerLand.OnNext().
	/// </summary>
	public static void OnNext(this IObserver<Unit> observer)
	{
		observer.OnNext(Unit.Default);
	}

	/// <summary>
	/// The latest values of a and b together, once both have one; again whenever either changes.
	/// </summary>
	public static IObservable<Tuple<A, B>> Tuple<A, B>(this IObservable<A> a, IObservable<B> b)
	{
		return a.CombineLatest(b, System.Tuple.Create);
	}

	/// <summary>
	/// The latest values of a, b and c together, once all three have one.
	/// </summary>
	public static IObservable<Tuple<A, B, C>> Tuple<A, B, C>(IObservable<A> a, IObservable<B> b, IObservable<C> c)
	{
		return a.Tuple(b).CombineLatest(c, (ab, x) => System.Tuple.Create(ab.Item1, ab.Item2, x));
	}

	/// <summary>
	/// The values of source, each passed on once required has given a value (at once if it already
	/// has, as with an AsyncSubject). An error of required becomes an error of the result.
	/// </summary>
	public static IObservable<T> Requiring<T, R>(this IObservable<T> source, IObservable<R> required)
	{
		return source.SelectMany(t => required.First().Select(_ => t));
	}
}
