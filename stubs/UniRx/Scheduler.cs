// Replacement for UniRx: Scheduler.MainThread, the scheduler of the engine's main thread. Work runs
// through Engine.Post (at the start of the next frame); timed work waits for engine time (Engine.Clock)
// and runs from Engine.FrameStart once due. It is a System.Reactive scheduler inside, so the operators
// hand it on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RxC = System.Reactive.Concurrency;
using RxD = System.Reactive.Disposables;

namespace UniRx {
	public interface IScheduler { }

	public static class Scheduler {
		public static readonly IScheduler MainThread = new MainThreadScheduler();

		internal static RxC.IScheduler Rx(this IScheduler scheduler) => (RxC.IScheduler) scheduler;
	}

	internal sealed class MainThreadScheduler : IScheduler, RxC.IScheduler {
		// Seconds of engine time at which each action is due, in the order scheduled.
		readonly List<(double due, Action run)> timed = new List<(double, Action)>();
		double lastClock;

		public DateTimeOffset Now => DateTimeOffset.UnixEpoch.AddSeconds(Engine.Clock);

		public IDisposable Schedule<TState>(TState state, Func<RxC.IScheduler, TState, IDisposable> action) {
			var d = new RxD.SingleAssignmentDisposable();
			Engine.Post(() => { if (!d.IsDisposed) d.Disposable = action(this, state); });
			return d;
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<RxC.IScheduler, TState, IDisposable> action) {
			var d = new RxD.SingleAssignmentDisposable();
			lock (timed) {
				DropIfReset();
				timed.Add((Engine.Clock + dueTime.TotalSeconds, () => { if (!d.IsDisposed) d.Disposable = action(this, state); }));
			}
			// Hooked again each time in case Engine.Reset dropped the handlers; -= keeps it to one.
			Engine.FrameStart -= RunDue;
			Engine.FrameStart += RunDue;
			return d;
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<RxC.IScheduler, TState, IDisposable> action) =>
			Schedule(state, dueTime - Now, action);

		// The clock going back means Engine.Reset started a new world: the old world's timers are dropped.
		void DropIfReset() {
			if (Engine.Clock < lastClock) timed.Clear();
			lastClock = Engine.Clock;
		}

		void RunDue() {
			var now = Engine.Clock;
			List<(double due, Action run)> due;
			lock (timed) {
				DropIfReset();
				due = timed.FindAll(t => t.due <= now + 1e-4);
				timed.RemoveAll(t => t.due <= now + 1e-4);
			}
			foreach (var t in due.OrderBy(t => t.due)) t.run();
		}
	}
}
