/*
 * Wraps an array that is never written after construction: every change copies into a new array
 * and returns a new list, leaving the old one as it was. The static class builds lists from
 * nothing, from one item or from a sequence, and items are compared through their IEquatable
 * Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Utils
{
	public static class ImmutableList
	{
		public static IImmutableList<T> Empty<T>() where T : IEquatable<T>
		{
			return new ImmutableList<T>(new T[0]);
		}

		public static IImmutableList<T> Just<T>(T item) where T : IEquatable<T>
		{
			return new ImmutableList<T>(new[] { item });
		}

		public static IImmutableList<T> From<T>(IEnumerable<T> items) where T : IEquatable<T>
		{
			// ToArray copies, so later changes to items do not reach the list.
			return new ImmutableList<T>(items.ToArray());
		}
	}

	/// <summary> An array never changed after construction; every change makes a new list. </summary>
	public class ImmutableList<T> : IImmutableList<T> where T : IEquatable<T>
	{
		readonly T[] items;

		/// <summary>
		/// Keeps the given array as is, so callers pass a fresh array.
		/// </summary>
		internal ImmutableList(T[] items)
		{
			this.items = items;
		}

		public bool Empty()
		{
			return items.Length == 0;
		}

		public IImmutableList<T> Add(T item)
		{
			return new ImmutableList<T>(items.Append(item).ToArray());
		}

		public IImmutableList<T> AddAll(IEnumerable<T> more)
		{
			return new ImmutableList<T>(items.Concat(more).ToArray());
		}

		/// <summary> Removes the first equal item only. </summary>
		public IImmutableList<T> Remove(T item)
		{
			var i = Array.FindIndex(items, x => x.Equals(item));
			if (i < 0)
			{
				// With no match it returns this same list, not a copy.
				return this;
			}
			// Removing b from [a, b, c, b] finds i = 1 and joins [a] with [c, b], giving [a, c,
			// b].
			return new ImmutableList<T>(items.Take(i).Concat(items.Skip(i + 1)).ToArray());
		}

		/// <summary> Removes every item equal to one of those given. </summary>
		public IImmutableList<T> RemoveAll(IEnumerable<T> remove)
		{
			var gone = remove.ToList();
			return RemoveAll(x => gone.Contains(x));
		}

		public IImmutableList<T> RemoveAll(Predicate<T> test)
		{
			// Always a new list, even when nothing matches.
			return new ImmutableList<T>(items.Where(x => !test(x)).ToArray());
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
