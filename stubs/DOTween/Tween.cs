// Replacement for DOTween: tweens (value tweeners and sequences) and their timing: loops,
// autokill, completion, nesting.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public abstract class Tween
	{
		static bool muted; // callbacks are skipped while completing without callbacks

		internal object target;
		internal Sequence parent;
		internal float duration, position;
		internal int loops = 1, completedLoops;
		internal bool playing = true, autoKill = true, started, fresh = true, done, killed, relative;
		internal Ease ease = Ease.OutQuad;

		protected static bool Muted => muted;
		internal float Elapsed => completedLoops * duration + position;
		internal float Total => duration * Math.Max(loops, 1);
		internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

		internal virtual bool Targets(object o) { return target != null && ReferenceEquals(target, o); }
		protected virtual void Startup() { }
		/// <summary>Shows time now of the current loop, coming from prev (-1 at a loop's start).</summary>
		protected abstract void Render(float prev, float now);
		/// <summary>Back to the start of a loop.</summary>
		internal virtual void Reset() {
			completedLoops = 0;
			position = 0;
			fresh = true;
			done = false;
		}

		/// <summary>Moves forward by dt over the loops; infinity runs to the end.</summary>
		internal void Advance(float dt) {
			if (done) return;
			if (!started) { started = true; Startup(); }
			float now = position + dt;
			while (now >= duration) {
				Render(fresh ? -1 : position, duration);
				completedLoops++;
				if (loops >= 0 && completedLoops >= loops) {
					position = duration;
					fresh = false;
					done = true;
					playing = false;
					if (autoKill && parent == null) DoKill(false);
					return;
				}
				int c = completedLoops;
				Reset();
				completedLoops = c;
				now -= duration;
				if (duration <= 0) return;
			}
			Render(fresh ? -1 : position, now);
			fresh = false;
			position = now;
		}

		internal void DoComplete(bool withCallbacks) {
			if (killed || done) return;
			if (loops < 0) loops = completedLoops + 1;
			bool was = muted;
			muted = was || !withCallbacks;
			try { Advance(float.PositiveInfinity); } finally { muted = was; }
		}

		internal void DoKill(bool complete) {
			if (killed || parent != null) return;
			if (complete) DoComplete(false);
			killed = true;
			playing = false;
			DOTween.Remove(this);
		}
	}

	public abstract class Tweener : Tween { }

	/// <summary>Tweens a value from what the getter gives when it starts to the end value.</summary>
	sealed class ValueTweener<T> : Tweener
	{
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> add;
		T start, end;

		internal ValueTweener(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add) {
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
			this.lerp = lerp;
			this.add = add;
		}

		protected override void Startup() {
			if (TargetDestroyed) return;
			start = getter();
			if (relative && add != null) end = add(start, end);
		}

		protected override void Render(float prev, float now) {
			if (TargetDestroyed) return;
			setter(lerp(start, end, duration > 0 ? DOTween.Evaluate(ease, Math.Max(now, 0) / duration) : 1f));
		}

		internal override void Reset() {
			if (started) Render(0, 0);
			base.Reset();
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item { public float at; public Tween tween; public Action callback; }

		readonly List<Item> items = new List<Item>();
		internal float lastInsert;

		internal Sequence() { }

		internal void Insert(float at, Tween t) {
			t.parent = this;
			t.playing = false;
			if (t.loops < 0) t.loops = 1;
			items.Add(new Item { at = at, tween = t });
			lastInsert = at;
			duration = Math.Max(duration, at + t.Total);
		}

		internal void InsertCallback(float at, Action a) { items.Add(new Item { at = at, callback = a }); }

		internal override bool Targets(object o) {
			return items.Exists(i => i.tween != null && i.tween.Targets(o));
		}

		protected override void Render(float prev, float now) {
			foreach (var i in items) {
				if (i.callback != null) {
					if (prev < i.at && i.at <= now && !Muted) i.callback();
				} else if (now >= i.at && !i.tween.done) {
					float local = now - i.at;
					i.tween.Advance(local >= i.tween.Total ? float.PositiveInfinity : Math.Max(0, local - i.tween.Elapsed));
				}
			}
		}

		internal override void Reset() {
			for (int k = items.Count - 1; k >= 0; k--)
				if (items[k].tween != null) items[k].tween.Reset();
			base.Reset();
		}
	}
}
