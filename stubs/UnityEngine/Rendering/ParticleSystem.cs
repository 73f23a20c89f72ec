// Stand-in for the Unity engine's ParticleSystem: no particles move; Play runs the system for `duration` seconds
// of Time.deltaTime * playbackSpeed (or until Stop when `loop` is set), counted in its Update.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Behaviour
	{
		/// <summary>Seconds one play lasts (host-settable).</summary>
		public float duration = 1f;
		/// <summary>A looping system plays until Stop (host-settable).</summary>
		public bool loop;
		public float playbackSpeed { get; set; } = 1f;
		// playback is not copied by Instantiate
		[field: NonSerialized] public bool isPlaying { get; private set; }
		[field: NonSerialized] public float time { get; private set; }
		/// <summary>Particles emitted with Emit.</summary>
		[field: NonSerialized] public int particleCount { get; private set; }

		/// <summary>Starts from the beginning unless already playing.</summary>
		public void Play() {
			if (isPlaying) return;
			isPlaying = true;
			time = 0f;
		}
		public void Stop() => isPlaying = false;
		public void Emit(int count) => particleCount += count;

		void Update() {
			if (!isPlaying) return;
			time += Time.deltaTime * playbackSpeed;
			if (time < duration) return;
			if (loop) time %= duration;
			else isPlaying = false;
		}
	}
}
