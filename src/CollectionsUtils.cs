/*
 * Extension helpers for lists, dictionaries, sequences and queues: random picks, lookups with a
 * default, Maybe search and flattening, lazy prepend and repeat, order-keeping random sampling,
 * and string joining.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utils;

public static class CollectionsUtils
{
	public static T Random<T>(this IList<T> ts)
	{
		var n = ts.Count;
		if (n == 0)
		{
			// An empty list returns default(T) instead of throwing.
			return default(T);
		}
		// The integer Range excludes its upper bound, so i lies in [0, n - 1].
		var i = UnityEngine.Random.Range(0, n);
		return ts[i];
	}

	public static TValue GetOrElse<TKey, TValue>(this Dictionary<TKey, TValue> map , TKey key, TValue defaultValue)
	{
		if (map == null)
		{
			return defaultValue;
		}
		TValue value;
		return map.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static Maybe<T> FindMaybe<T>(this IList<T> list, Predicate<T> test)
	{
		foreach (T x in list)
		{
			if (test(x))
			{
				return x.ToMaybe();
			}
		}
		return Maybe<T>.Empty;
	}

	public static List<T> FlattenToList<T>(this IEnumerable<Maybe<T>> xs)
	{
		var list = new List<T>();
		foreach (var maybe in xs)
		{
			if (maybe.hasValue)
			{
				list.Add(maybe.value);
			}
		}
		return list;
	}

	public static IEnumerable<T> ToEnumerable<T>(this T x)
	{
		yield return x;
	}

	public static IEnumerable<T> Prepend<T>(this IEnumerable<T> enumerable, T item)
	{
		yield return item;
		foreach (var i in enumerable)
		{
			yield return i;
		}
	}

	/// <summary>
	/// Selection sampling takes each element with probability needed / remaining and keeps source
	/// order. Once needed reaches remaining, the rest are all yielded, so the result has exactly
	/// min(n, count) items. For example, with 4 items and n = 2, the first item is taken with p =
	/// 0.5. The source is enumerated twice, once by Count and once here.
	/// </summary>
	public static IEnumerable<T> TakeRandom<T>(this IEnumerable<T> enumerable, int n)
	{
		var ts = enumerable.GetEnumerator();
		var random = new System.Random();
		var remaining = enumerable.Count();
		var needed = n;
		while (needed > 0)
		{
			if (needed >= remaining)
			{
				while (ts.MoveNext())
				{
					yield return ts.Current;
				}
				yield break;
			}
			ts.MoveNext();
			var p = (float)needed / remaining;
			if (random.NextDouble() < p)
			{
				yield return ts.Current;
				needed--;
			}
			remaining--;
		}
	}

	public static HashSet<T> ToSet<T>(this IEnumerable<T> enumerable)
	{
		return new HashSet<T>(enumerable);
	}

	/// <summary>
	/// Repeats each element in place, so [a, b] with times 2 gives a, a, b, b.
	/// </summary>
	public static IEnumerable<T> Repeat<T>(this IEnumerable<T> enumerable, int times)
	{
		foreach (var t in enumerable)
		{
			for (int i = 0; i < times; i++)
			{
				yield return t;
			}
		}
	}

	public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
	{
		foreach (var t in enumerable)
		{
			action(t);
		}
	}

	public static bool DequeueIfEqual<T>(this Queue<T> queue, T value)
	{
		if (queue.Count == 0)
		{
			return false;
		}
		if (queue.Peek().Equals(value))
		{
			queue.Dequeue();
			return true;
		}
		return false;
	}

	public static string MkString<T>(this IEnumerable<T> enumerable, string separator)
	{
		var sb = new StringBuilder();
		var first = true;
		var iter = enumerable.GetEnumerator();
		while (iter.MoveNext())
		{
			if (first)
			{
				first = false;
			}
			else
			{
				sb.Append(separator);
			}
			// Append(object) writes Current through ToString.
			sb.Append(iter.Current);
		}
		return sb.ToString();
	}
}
