using System;

namespace Utils {
	/// <summary>
	/// A value or nothing. The default is Empty.
	/// </summary>
	public struct Maybe<T> {
		public static readonly Maybe<T> Empty = default(Maybe<T>);

		public readonly bool hasValue;
		readonly T v;

		public Maybe(T value) {
			hasValue = true;
			v = value;
		}

		/// <summary> Throws when empty; check hasValue first. </summary>
		public T value {
			get {
				if (!hasValue) {
					throw new InvalidOperationException("Maybe<" + typeof(T).Name + "> is empty");
				}
				return v;
			}
		}

		public Maybe<R> Select<R>(Func<T, R> f) {
			return hasValue ? f(v).ToMaybe() : Maybe<R>.Empty;
		}

		public T GetOrElse(T orElse) {
			return hasValue ? v : orElse;
		}

		public void ForEach(Action<T> action) {
			if (hasValue) {
				action(v);
			}
		}

		public override string ToString() {
			return hasValue ? "Just(" + v + ")" : "Empty";
		}
	}

	public static class MaybeExtensions {
		/// <summary> null gives Empty. </summary>
		public static Maybe<T> ToMaybe<T>(this T value) {
			return value == null ? Maybe<T>.Empty : new Maybe<T>(value);
		}
	}
}
