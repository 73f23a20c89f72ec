namespace Utils.StateMachines {
	/// <summary>
	/// The answer of a state's handler: a new state (Goto), or none (Stay), with the data to keep.
	/// </summary>
	public class Transition<E, S, D> {
		public readonly Maybe<S> state;
		public readonly D data;

		public Transition(Maybe<S> state, D data) {
			this.state = state;
			this.data = data;
		}
	}
}
