namespace Assets.Scripts.Utils {
	/// <summary> A thing that can give us an object of some type. </summary>
	public interface IObjectPool <out T> {

		/// <summary> Get an object from a pool. </summary>
		/// <returns> A non-null object. </returns>
		T Get();
	}

	/// <summary> An object pool that takes back objects to keep them
	///  from being destroyed. </summary>
	public interface ILendingObjectPool <T> : IObjectPool <T>  {

		/// <summary> Return an object to the pool. </summary>
		/// <param name="obj"> The object to return. </param>
		void Return (T obj);
	}
}
