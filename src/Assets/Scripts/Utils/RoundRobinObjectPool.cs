using System;

namespace Assets.Scripts.Utils {
	/// <summary>
	/// Hands out a fixed number of objects in turn, making each on its first turn. An object
	/// handed out again may still be in use.
	/// </summary>
	public class RoundRobinObjectPool<T> : IObjectPool<T> {
		readonly Func<T> create;
		readonly T[] objects;
		int next;

		public RoundRobinObjectPool(Func<T> create, int size) {
			this.create = create;
			objects = new T[size];
		}

		public T Get() {
			if (objects[next] == null) {
				objects[next] = create();
			}
			var obj = objects[next];
			next = (next + 1) % objects.Length;
			return obj;
		}
	}
}
