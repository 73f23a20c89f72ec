/*
 * Holds a value that changes only through Add, Subtract and Set commands pushed into subjects. A
 * Scan folds the commands into a running value using the given IOperations<T>, and side streams
 * report each operand once it has been applied. The static factories build int and HashSet
 * versions, and Dispose disposes every subject the instance created.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Assets.Scripts.Utils
{
	public static class AlgebraicObservable
	{
		public static readonly IOperations<int> IntOperations = new IntOperations();

		public static AlgebraicObservable<int> ForInt(int initialValue)
		{
			return new AlgebraicObservable<int>(initialValue, IntOperations);
		}

		public static AlgebraicObservable<HashSet<T>> ForSet<T>(HashSet<T> initialValue = null)
			where T : IEquatable<T>
		{
			// A null initial set becomes an empty set.
			var value = initialValue ?? new HashSet<T>();
			return new AlgebraicObservable<HashSet<T>>(value, new SetOperations<T>());
		}
	}

	public class AlgebraicObservable<T> : IDisposable
	{
		enum OpType
		{
			Add,
			Subtract,
			Set
		}

		class Op
		{
			public readonly OpType op;
			public readonly T value;

			public Op(OpType op, T value)
			{
				this.op = op;
				this.value = value;
			}
		}

		readonly CompositeDisposable disposal;
		readonly ISubject<Op> addSubject, subSubject, setSubject;

		public AlgebraicObservable(T initialValue, IOperations<T> ops)
		{
			disposal = new CompositeDisposable();

			addSubject = new Subject<Op>().AddTo(disposal);
			subSubject = new Subject<Op>().AddTo(disposal);
			setSubject = new Subject<Op>().AddTo(disposal);

			var afterAddSubject = new Subject<T>().AddTo(disposal);
			var afterSubSubject = new Subject<T>().AddTo(disposal);
			var afterSetSubect = new Subject<T>().AddTo(disposal);

			// Scan runs once per subscription, so each subscriber to Value keeps its own total
			// starting at initialValue and sees only commands pushed after it subscribed. Added,
			// Subtracted and WasSet are fed from inside this lambda, so they fire only while Value
			// has a subscriber, and once for each such subscriber.
			Value = addSubject.Merge(subSubject).Merge(setSubject).Scan(initialValue, (prev, op) =>
			{
				switch (op.op)
				{
					case OpType.Add:
						var afterAdd = ops.Add(prev, op.value);
						// Added gets the operand, not the new total, and gets it before Value
						// emits; for example, with value 5, Add(3) sends 3 to Added and then 8 to
						// Value.
						afterAddSubject.OnNext(op.value);
						return afterAdd;
					case OpType.Subtract:
						var afterSubtract = ops.Subtract(prev, op.value);
						afterSubSubject.OnNext(op.value);
						return afterSubtract;
					case OpType.Set:
						// Set bypasses ops and replaces the value outright.
						afterSetSubect.OnNext(op.value);
						return op.value;
					default:
						throw new Exception("Unsupported operation.");
				}
			});

			Added = afterAddSubject.AsObservable();
			Subtracted = afterSubSubject.AsObservable();
			WasSet = afterSetSubect.AsObservable();
		}

		public IObservable<T> Value { get; private set; }
		public IObservable<T> Added { get; private set; }
		public IObservable<T> Subtracted { get; private set; }
		public IObservable<T> WasSet { get; private set; }

		public void Add(T value)
		{
			addSubject.OnNext(new Op(OpType.Add, value));
		}

		public void Subtract(T value)
		{
			subSubject.OnNext(new Op(OpType.Subtract, value));
		}

		public void Set(T value)
		{
			setSubject.OnNext(new Op(OpType.Set, value));
		}

		public void Dispose()
		{
			disposal.Dispose();
		}
	}

	public class IntOperations : IOperations<int>
	{
		public int Add(int a, int b)
		{
			return a + b;
		}

		public int Subtract(int a, int b)
		{
			return a - b;
		}
	}

	public class ImmutableListOperations<T> : IOperations<IImmutableList<T>>
	where T : IEquatable<T>
	{
		public IImmutableList<T> Add(IImmutableList<T> a, IImmutableList<T> b)
		{
			return a.AddAll(b);
		}

		public IImmutableList<T> Subtract(IImmutableList<T> a, IImmutableList<T> b)
		{
			return a.RemoveAll(b);
		}
	}

	public class SetOperations<T> : IOperations<HashSet<T>>
	where T : IEquatable<T>
	{
		public HashSet<T> Add(HashSet<T> a, HashSet<T> b)
		{
			// Working on a copy leaves the set that was emitted earlier unchanged. Subtract copies
			// for the same reason.
			var result = new HashSet<T>(a);
			result.UnionWith(b);
			return result;
		}

		public HashSet<T> Subtract(HashSet<T> a, HashSet<T> b)
		{
			var result = new HashSet<T>(a);
			foreach (var item in b)
			{
				result.Remove(item);
			}
			return result;
		}
	}
}
