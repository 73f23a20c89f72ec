using System;
using System.Collections.Generic;

namespace Utils.StateMachines {
	/// <summary>
	/// A state machine over states S carrying data D, told about an E on each tick. Subclasses
	/// register a handler per state with When, and Enter/Exit actions, then call Start.
	/// </summary>
	public abstract class StateMachine<E, S, D> {
		readonly Dictionary<S, Func<E, D, Transition<E, S, D>>> handlers = new Dictionary<S, Func<E, D, Transition<E, S, D>>>();
		readonly Dictionary<S, Action<E, D>> enters = new Dictionary<S, Action<E, D>>();
		readonly Dictionary<S, Action<E, D>> exits = new Dictionary<S, Action<E, D>>();
		S current;
		D currentData;

		protected static class Trx {
			public static Transition<E, S, D> Goto(S state, D data) {
				return new Transition<E, S, D>(state.ToMaybe(), data);
			}

			public static Transition<E, S, D> Stay(D data) {
				return new Transition<E, S, D>(Maybe<S>.Empty, data);
			}
		}

		protected void When(S state, Func<E, D, Transition<E, S, D>> handler) {
			handlers[state] = handler;
		}

		protected void Enter(S state, Action<E, D> action) {
			enters[state] = action;
		}

		protected void Exit(S state, Action<E, D> action) {
			exits[state] = action;
		}

		/// <summary> Sets the first state without running its Enter action. </summary>
		protected void Start(S state, D data) {
			current = state;
			currentData = data;
		}

		/// <summary>
		/// Runs the current state's handler. A Goto runs the old state's Exit (with the old data),
		/// then the new state's Enter (with the new data), even when the state is the same. A state
		/// without a handler stays.
		/// </summary>
		public Transition<E, S, D> Tell(E e) {
			Func<E, D, Transition<E, S, D>> handler;
			var trx = handlers.TryGetValue(current, out handler) ? handler(e, currentData) : Trx.Stay(currentData);
			if (trx.state.hasValue) {
				Action<E, D> action;
				if (exits.TryGetValue(current, out action)) {
					action(e, currentData);
				}
				current = trx.state.value;
				currentData = trx.data;
				if (enters.TryGetValue(current, out action)) {
					action(e, currentData);
				}
			} else {
				currentData = trx.data;
			}
			return trx;
		}
	}
}
