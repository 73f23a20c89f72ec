/*
 * Records append and shuffle steps. Build sizes one array from the append counts and replays the
 * steps in order. Each builder can be built only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils
{
	public class ArrayBuilder<T>
	{
		interface Op
		{
			int Count();
			void Apply(ref T[] array, int lastIndex);
		}

		class AppendOp : Op
		{
			readonly IEnumerable<T> ts;
			readonly int n;

			public AppendOp(IEnumerable<T> ts)
			{
				this.ts = ts;
				// The count is taken now, but ts is enumerated again in Apply, so it must yield
				// the same items both times.
				n = ts.Count();
			}

			public int Count()
			{
				return n;
			}

			public void Apply(ref T[] array, int lastIndex)
			{
				var i = lastIndex;
				foreach (var t in ts)
				{
					array[i++] = t;
				}
			}
		}

		class ShuffleOp : Op
		{
			public int Count()
			{
				return 0;
			}

			public void Apply(ref T[] array, int lastIndex)
			{
				// lastIndex is the running count, so a shuffle mixes only the elements appended
				// before it; Append(a, b).Shuffle().Append(c) always leaves c last.
				array.Shuffle(0, lastIndex);
			}
		}

		List<Op> ops;
		bool complete;

		public ArrayBuilder()
		{
			ops = new List<Op>();
		}

		void CompleteCheck()
		{
			if (complete)
			{
				throw new InvalidOperationException("Array has already been built.");
			}
		}

		public ArrayBuilder<T> Append(IEnumerable<T> ts)
		{
			CompleteCheck();
			ops.Add(new AppendOp(ts));
			return this;
		}

		public ArrayBuilder<T> Append(T t)
		{
			CompleteCheck();
			ops.Add(new AppendOp(t.ToEnumerable()));
			return this;
		}

		public ArrayBuilder<T> Shuffle()
		{
			CompleteCheck();
			ops.Add(new ShuffleOp());
			return this;
		}

		public T[] Build()
		{
			// Setting complete before the work means later Append or Shuffle calls throw even if
			// Build itself fails.
			complete = true;
			try
			{
				var size = ops.Sum(a => a.Count());
				var result = new T[size];
				var i = 0;
				foreach (var op in ops)
				{
					op.Apply(ref result, i);
					i += op.Count();
				}
				return result;
			}
			finally
			{
				ops = null;
			}
		}
	}
}
