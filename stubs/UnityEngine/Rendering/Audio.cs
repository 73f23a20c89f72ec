// Stand-in for the Unity engine's AudioSource and AudioClip: silent; a clip "plays" for its length, counted in
// the source's Update with Time.deltaTime * pitch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Length given to new clips (host-settable).</summary>
		public static float defaultLength = 2f;
		/// <summary>Seconds; settable by the host.</summary>
		public float length { get; set; } = defaultLength;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>Playback position of clip, in seconds.</summary>
		[field: NonSerialized] public float time { get; set; }

		// playback is not copied by Instantiate
		[NonSerialized] bool playing, paused;
		[NonSerialized] List<(AudioClip clip, float left)> oneShots = new List<(AudioClip, float)>();

		/// <summary>True while clip plays (not paused) or a one-shot is still sounding.</summary>
		public bool isPlaying => (playing && !paused) || oneShots.Count > 0;

		public void Play() {
			if (clip == null) return;
			playing = true;
			paused = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			if (clip != null) oneShots = new List<(AudioClip, float)>(oneShots) { (clip, clip.length) };
		}

		void Update() {
			float dt = Time.deltaTime * pitch;
			oneShots = oneShots.Select(s => (s.clip, s.left - dt)).Where(s => s.Item2 > 0f).ToList();
			if (!playing || paused || clip == null) return;
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else { playing = false; time = 0f; }
		}
	}
}
