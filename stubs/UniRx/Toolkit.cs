// Replacement for UniRx: namespace UniRx.Toolkit. The game imports it (StanzaUpdateSystem) but uses none
// of it; this small pool keeps the namespace present.
using System.Collections.Generic;

namespace UniRx.Toolkit {
	public abstract class ObjectPool<T> where T : class {
		readonly Stack<T> free = new Stack<T>();
		protected abstract T CreateInstance();
		public T Rent() => free.Count > 0 ? free.Pop() : CreateInstance();
		public void Return(T instance) => free.Push(instance);
	}
}
