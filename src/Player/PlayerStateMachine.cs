/*
 * Player action state machine. From Run, a fresh press starts Jump, Roll, Chop or Throw, checked
 * in that order. While an action lasts, TryQueueAction remembers the latest press as a pending
 * action. When the action ends, because its pool flag clears or a fall stops descending,
 * DequeueAction goes either back to Run or to RunTransition, which reports the run state for one
 * more tick before entering the queued action. Enter and Exit hooks start pool actions and publish
 * state events.
 */
using System;
using Entitas;
using Utils;
using Utils.StateMachines;

namespace Player {
	public static class StateExtension {
		public static State ToState(this PlayerAction action) {
			switch (action) {
				case PlayerAction.Jump: return State.Jump;
				case PlayerAction.Roll: return State.Roll;
				case PlayerAction.Chop: return State.Chop;
				case PlayerAction.Throw: return State.Throw;
				default: throw new Exception("Unknown PlayerAction: " + action);
			}
		}
	}

	/// <summary>
	/// Immutable per-state payload: the queued action, if any, and the number of ticks left in
	/// RunTransition.
	/// </summary>
	public class Data {
		public static readonly Data Empty = new Data(Maybe<PlayerAction>.Empty, 0);
		public readonly Maybe<PlayerAction> PendingAction;
		public readonly int FrameDelay;

		public Data(Maybe<PlayerAction> pending, int frameDelay = 0) {
			PendingAction = pending;
			FrameDelay = frameDelay;
		}
	}

	public class PlayerStateMachine : StateMachine<Entity, State, Data> {
		static readonly Maybe<PlayerAction> EmptyPlayerAction = Maybe<PlayerAction>.Empty;
		private const State Run = State.Run;
		private const State RunTransition = State.RunTransition;
		private const State Jump = State.Jump;
		private const State Fall = State.Fall;
		private const State Roll = State.Roll;
		private const State Chop = State.Chop;
		private const State Throw = State.Throw;
		
		private Transition<Entity, State, Data> DequeueAction(Data data) {
			// With no pending action, the next state is Run.
			var next = data.PendingAction.Select(a => a.ToState()).GetOrElse(State.Run);
			var input = GameController.Instance.input;
			// A queued jump is dropped if jump is no longer down or held, and listeners are told
			// the queue is empty.
			if (next == State.Jump && !input.Jump.Down && !input.Jump.Held) {
				Events.Get().QueuedAction.OnNext(EmptyPlayerAction);
				next = State.Run;
			}
			return next == State.Run
				? Trx.Goto(next, Data.Empty)
				: Trx.Goto(State.RunTransition, new Data(data.PendingAction, 1));
		}

		private Data TryQueueAction(Data prevData) {
			var input = GameController.Instance.input;
			// Queue priority is Roll, then Chop, Throw and Jump, unlike Run, which checks Jump
			// first.
			Maybe<PlayerAction> result = input.Roll.Down
				? PlayerAction.Roll.ToMaybe()
				: input.Chop.Down
					? PlayerAction.Chop.ToMaybe()
					: input.Throw.Down
						? PlayerAction.Throw.ToMaybe()
						: input.Jump.Down
							? PlayerAction.Jump.ToMaybe()
							: EmptyPlayerAction;
			if (result.hasValue) {
				Events.Get().QueuedAction.OnNext(result);
				return new Data(result, 0);
			}
			// With no new press the earlier queued action is kept across frames, and a later press
			// replaces it.
			return prevData;
		}

		public PlayerStateMachine(Pool pool) {
			var controller = GameController.Instance;
			var events = controller.events;
			var input = controller.input;
			
			When(State.Run, (e, d) => input.Jump.Down
				? Trx.Goto(State.Jump, d)
				: input.Roll.Down
					? Trx.Goto(State.Roll, d)
					: input.Chop.Down
						? Trx.Goto(State.Chop, d)
						: input.Throw.Down
							? Trx.Goto(State.Throw, d)
							: Trx.Stay(d));

			When(State.RunTransition, (e, d) => {
				Events.Get().QueuedAction.OnNext(EmptyPlayerAction);
				return d.FrameDelay > 0
					? Trx.Stay(new Data(d.PendingAction, d.FrameDelay - 1))
					: Trx.Goto(d.PendingAction.value.ToState(), Data.Empty);
			});

			When(State.Roll, (e, d) => {
				var data = TryQueueAction(d);
				return pool.isRolling
					? Trx.Stay(data)
					: DequeueAction(data);
			});

			When(State.Chop, (e, d) => {
				var data = TryQueueAction(d);
				return pool.isChopping
					? Trx.Stay(data)
					: DequeueAction(data);
			});

			When(State.Throw, (e, d) => {
				var data = TryQueueAction(d);
				return pool.isThrowing
					? Trx.Stay(data)
					: DequeueAction(data);
			});

			When(State.Jump, (e, d) => {
				// Releasing jump while the Jumping component exists replaces it with false.
				if (!input.Jump.Held && pool.hasJumping) {
					pool.ReplaceJumping(false);
				}
				var data = TryQueueAction(d);
				// Jump turns into Fall once vertical velocity is zero or below. Fall stays only
				// while velocity is strictly negative, so zero ends it.
				return e.velocity.y <= 0
					? Trx.Goto(State.Fall, data)
					: Trx.Stay(data);
			});

			When(State.Fall, (e, d) => {
				var data = TryQueueAction(d);
				return e.velocity.y < 0
					? Trx.Stay(data)
					: DequeueAction(data);
			});

			Enter(State.Run, (e, d) => { events.PlayerState.OnNext(State.Run); });
			Enter(State.RunTransition, (e, d) => { events.PlayerState.OnNext(State.Run); });

			Enter(State.Fall, (e, d) => { events.PlayerState.OnNext(State.Fall); });

			// The landing event fires on every exit from Fall, whichever state comes next.
			Exit(State.Fall, (e, d) => { events.PlayerLand.OnNext(); });

			Enter(State.Jump, (e, d) => {
				pool.SetJumping(true);
				events.PlayerState.OnNext(State.Jump);
			});
			Exit(State.Jump, (e, d) => {
				// Leaving Jump, including straight to Fall, flags the jumping entity for
				// destruction if it still exists.
				if (pool.hasJumping) {
					pool.jumpingEntity.isDestroy = true;
				}
			});

			Enter(State.Roll, (e, d) => {
				pool.StartRoll();
				events.PlayerState.OnNext(State.Roll);
			});
			Exit(State.Roll, (e, d) => { events.PlayerStand.OnNext(); });

			Enter(State.Chop, (e, d) => {
				pool.StartChop();
				events.PlayerState.OnNext(State.Chop);
			});
			Exit(State.Chop, (e, d) => { events.PlayerChopCancel.OnNext(); });

			Enter(State.Throw, (e, d) => {
				pool.StartThrow();
				events.PlayerState.OnNext(State.Throw);
			});

			// The machine begins in Run with no pending action.
			Start(State.Run, Data.Empty);
		}
	}
}
