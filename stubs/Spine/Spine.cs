// Stand-in for the Spine runtime: skeleton data supplied by the host (animation names, durations,
// event times; slots with their attachments; skins), the skeleton and the animation state. There is
// no art and no bone motion; animations only take their time, fire their events and complete.
using System;
using System.Collections.Generic;

namespace Spine
{
	/// <summary>
	/// What the host knows of a skeleton. Unknown animation names last DefaultDuration with no
	/// events; unknown skins and slots are made on first use.
	/// </summary>
	public class SkeletonData
	{
		public const float DefaultDuration = 1f;
		public readonly List<Animation> Animations = new List<Animation>();
		/// <summary>Slot names in order, each with its setup attachment name (or null).</summary>
		public readonly List<KeyValuePair<string, string>> Slots = new List<KeyValuePair<string, string>>();
		/// <summary>The skin a new skeleton wears, null for none.</summary>
		public string DefaultSkin;

		/// <summary>An animation of duration seconds firing the named events at their times.</summary>
		public SkeletonData AddAnimation(string name, float duration, params (string name, float time)[] events) {
			var a = new Animation(name, duration);
			foreach (var e in events) a.Events.Add(new Event(new EventData(e.name), e.time));
			a.Events.Sort((x, y) => x.Time.CompareTo(y.Time));
			Animations.Add(a);
			return this;
		}

		public SkeletonData AddSlot(string name, string setupAttachment = null) {
			Slots.Add(new KeyValuePair<string, string>(name, setupAttachment));
			return this;
		}

		public Animation FindAnimation(string name) {
			return Animations.Find(a => a.Name == name) ?? new Animation(name, DefaultDuration);
		}
	}

	public class Animation
	{
		public string Name { get; }
		public float Duration { get; }
		public readonly List<Event> Events = new List<Event>();
		public Animation(string name, float duration) { Name = name; Duration = duration; }
	}

	public class EventData
	{
		public string Name { get; }
		public EventData(string name) { Name = name; }
	}

	public class Event
	{
		public EventData Data { get; }
		public float Time { get; }
		public Event(EventData data, float time) { Data = data; Time = time; }
	}

	public class Skin
	{
		public string Name { get; }
		public Skin(string name) { Name = name; }
	}

	public class Attachment
	{
		public string Name { get; }
		public Attachment(string name) { Name = name; }
	}

	/// <summary>Each slot hangs on a bone of its own name.</summary>
	public class Bone { }

	public class Slot
	{
		public string Name { get; }
		public Bone Bone { get; }
		public Attachment attachment;
		public Slot(string name) { Name = name; Bone = new Bone(); }
	}

	public class Skeleton
	{
		public readonly List<Slot> Slots = new List<Slot>();
		public Skin skin { get; private set; }

		public Skeleton(SkeletonData data) {
			foreach (var s in data.Slots)
				Slots.Add(new Slot(s.Key) { attachment = s.Value == null ? null : new Attachment(s.Value) });
			if (data.DefaultSkin != null) SetSkin(data.DefaultSkin);
		}

		public Slot FindSlot(string slotName) { return Slots.Find(s => s.Name == slotName); }
		public Bone FindBone(string boneName) { return FindSlot(boneName)?.Bone; }
		public void SetSkin(string skinName) { skin = new Skin(skinName); }

		/// <summary>A null attachment name clears the slot.</summary>
		public void SetAttachment(string slotName, string attachmentName) {
			var slot = FindSlot(slotName);
			if (slot == null) Slots.Add(slot = new Slot(slotName));
			slot.attachment = attachmentName == null ? null : new Attachment(attachmentName);
		}

		/// <summary>Bones have no pose in this stand-in.</summary>
		public void SetBonesToSetupPose() { }
	}

	public class TrackEntry
	{
		public Animation Animation { get; }
		public bool Loop { get; }
		/// <summary>Seconds into the current loop.</summary>
		public float Time { get; internal set; }
		internal int loops;
		internal bool done;
		public event AnimationState.CompleteDelegate Complete;

		internal TrackEntry(Animation animation, bool loop) { Animation = animation; Loop = loop; }
		internal void OnComplete(AnimationState state, int track) { Complete?.Invoke(state, track, loops); }
	}

	public class AnimationState
	{
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event EventDelegate Event;
		public float TimeScale { get; set; } = 1f;

		readonly SkeletonData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public AnimationState(SkeletonData data) { this.data = data; }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) tracks.Add(null);
			return tracks[trackIndex] = new TrackEntry(data.FindAnimation(animationName), loop);
		}

		/// <summary>
		/// Advances every track by delta times TimeScale: fires the events passed, and the entry's
		/// Complete at each end; a looping animation starts again, another
		/// stays at its end.
		/// </summary>
		public void Update(float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				var e = tracks[i];
				if (e == null || e.done) continue;
				float d = e.Animation.Duration, t = e.Time + delta * TimeScale;
				while (true) {
					bool end = t >= d;
					foreach (var ev in e.Animation.Events) {
						if (ev.Time < e.Time || (end ? ev.Time > d : ev.Time >= t)) continue;
						Event?.Invoke(this, i, ev);
						if (tracks[i] != e) break;
					}
					if (tracks[i] != e) break;
					if (!end) { e.Time = t; break; }
					e.Time = d;
					e.loops++;
					e.OnComplete(this, i);
					if (tracks[i] != e) break;
					if (!e.Loop || d <= 0) { e.done = !e.Loop; break; }
					t -= d;
					e.Time = 0;
				}
			}
		}
	}
}
