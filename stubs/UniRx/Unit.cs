// Replacement for UniRx: Unit, the value of streams that only signal that something happened.
namespace UniRx {
	public readonly struct Unit {
		public static readonly Unit Default = new Unit();
	}
}
