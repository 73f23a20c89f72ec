/*
 * Array helpers for copying, random picks, in-place shuffling, filling, swapping, endless cycling
 * and filtering. Every random member draws from the one shared SysRand instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ArrayExtensions
{
	public static readonly Random SysRand = new Random();

	public static List<T> ToList<T>(this T[] tArray)
	{
		var list = new List<T>();
		foreach (var t in tArray)
		{
			list.Add(t);
		}
		return list;
	}

	public static T Random<T>(this T[] ts)
	{
		var i = ts.RandomIndex();
		return ts[i];
	}

	public static int RandomIndex<T>(this T[] ts, int minIndex = 0)
	{
		// NextDouble lies in [0, 1), so the result lies in [minIndex, Length - 1]; for example,
		// length 5, minIndex 2 and a draw of 0.99 give 2 + (int)2.97 = 4.
		return minIndex + (int)(SysRand.NextDouble() * (ts.Length - minIndex));
	}

	public static void Shuffle<T>(this T[] ts)
	{
		ts.Shuffle(0, ts.Length);
	}

	public static void Shuffle<T>(this T[] ts, int from, int to)
	{
		for (int last = from; last < to - 1; last++)
		{
			// Picks i from [last, to - 1] and swaps it into slot last, which is a Fisher–Yates
			// shuffle. The loop ends at to - 2 because the final slot has nothing left to swap
			// with.
			var i = last + (int)(SysRand.NextDouble() * (to - last));
			ts.Swap(last, i);
		}
	}

	public static T[] Filled<T>(int length, T value)
	{
		var t = new T[length];
		t.Fill(value);
		return t;
	}

	public static void Fill<T>(this T[] ts, T value)
	{
		for (int i = 0; i < ts.Length; i++)
		{
			ts[i] = value;
		}
	}

	public static void Swap<T>(this T[] ts, int i, int j)
	{
		var temp = ts[i];
		ts[i] = ts[j];
		ts[j] = temp;
	}

	/// <summary>
	/// The enumerator never finishes, so callers decide when to stop calling MoveNext.
	/// </summary>
	public static IEnumerator<T> InfiniteLoop<T>(this T[] ts)
	{
		int n = ts.Length;
		while (true)
		{
			for (int i = 0; i < n; i++)
			{
				yield return ts[i];
			}
		}
	}

	public static List<T> Exclude<T>(this T[] tArray, params T[] exclude)
	{
		var list = new List<T>();
		foreach (var t in tArray)
		{
			if (exclude.Contains(t))
			{
				continue;
			}
			list.Add(t);
		}
		return list;
	}

	public static void ForEach<T>(this T[] ts, System.Action<T> op)
	{
		foreach (var t in ts)
		{
			op(t);
		}
	}
}
