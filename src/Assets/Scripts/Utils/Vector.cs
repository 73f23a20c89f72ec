using System;
using System.Linq;
using System.Collections.Generic;

namespace Assets.Scripts.Utils {

	/// <summary> Operations to do stuff with <see cref="T"/>. </summary>
	public interface IOperations <T> {

		/// <summary> Add two things (usually <see cref="T"/>). </summary>
		/// <param name="a"> First thing. </param>
		/// <param name="b"> Second thing. </param>
		/// <returns> An astonishing <see cref="T"/>. </returns>
		T Add (T a, T b);

		/// <summary> Subtract a thing (usually of <see cref="T"/>) from another. </summary>
		/// <param name="a"> The thing to be subtracted from. </param>
		/// <param name="b"> The thing to subtract. </param>
		/// <returns> A concerning <see cref="T"/>. </returns>
		T Subtract (T a, T b);
	}

	/// <summary> A list of things that can be easily cloned and easily equated when needed. </summary>
	public interface IImmutableList <T> : System.Collections.Generic.IEnumerable<T> where T : System.IEquatable <T> {

		/// <summary> Is this empty? </summary>
		bool Empty();

		/// <summary> Add a thing to this list. </summary>
		/// <returns> An immutable copy of this list with that thing. </returns>
		IImmutableList <T> Add(T item);

		/// <summary> Add all things in a list. </summary>
		/// <returns> A new list. </returns>
		IImmutableList <T> AddAll(IEnumerable <T> items);

		/// <summary> Remove a thing from this list. </summary>
		/// <param name="item"> The thing to be removed. </param>
		/// <returns> An immutable copy of this list sans that thing. </returns>
		IImmutableList <T> Remove(T item);

		/// <summary> Remove all these items and return a new list. </summary>
		/// <param name="items"> The things to be removed. </param>
		/// <returns> An immutable copy of this list sans those things. </returns>
		IImmutableList <T> RemoveAll(IEnumerable <T> items);

		/// <summary> Remove any item in this list that passes a given test. </summary>
		/// <param name="test"> A test to perform. </param>
		/// <returns> An immutable copy of this list sans items passing that test. </returns>
		IImmutableList <T> RemoveAll(Predicate <T> test);
	}
}
