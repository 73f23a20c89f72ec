/*
 * Plays sound effects through the app's shared sfx source: a random clip, a single clip, or the
 * next clip from a randomizer. CreateRandomizer uses a no-repeat random pick when there are more
 * than two clips and plain cycling otherwise.
 */
using Meta;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Utils
{
	public static class AudioUtils
	{
		public static void Play(this AudioClip[] clips, float volumeScale = 1f)
		{
			var i = Random.Range(0, clips.Length);
			AppCon.Instance.sfx.PlayOneShot(clips[i], volumeScale);
		}

		public static void Play(this AudioClip clip, float volumeScale = 1f)
		{
			AppCon.Instance.sfx.PlayOneShot(clip, volumeScale);
		}

		public static void Play(this IAudioRandomizer randomizer, float volumeScale = 1f)
		{
			AppCon.Instance.sfx.PlayOneShot(randomizer.Next(), volumeScale);
		}

		public static IAudioRandomizer CreateRandomizer(AudioClip[] clips)
		{
			// With one clip a no-repeat pick has nothing else to choose, and with two it can only
			// alternate, so cycling covers those cases.
			if (clips.Length > 2)
			{
				return new BasicAudioRandomizer(clips);
			}
			return new LoopAudioRandomizer(clips);
		}
	}

	public class BasicAudioRandomizer : IAudioRandomizer
	{
		readonly AudioClip[] clips;
		readonly int n;
		readonly object syncLock = new object();

		int next;

		internal BasicAudioRandomizer(AudioClip[] clips)
		{
			this.clips = clips;
			n = clips.Length;
			// next is drawn ahead of time; Next returns it and draws a different index for the
			// following call, so a clip never plays twice in a row. For example, with 3 clips,
			// returning index 1 leaves the next pick to come from {0, 2}.
			next = Random.Range(0, n);
		}

		public AudioClip Next()
		{
			lock (syncLock)
			{
				var i = next;
				do
				{
					next = Random.Range(0, n);
				} while (next == i);

				return clips[i];
			}
		}
	}

	public class LoopAudioRandomizer : IAudioRandomizer
	{
		readonly IEnumerator<AudioClip> clipSequence;
		readonly object syncLock = new object();

		internal LoopAudioRandomizer(AudioClip[] clips)
		{
			clipSequence = clips.InfiniteLoop();
		}

		public AudioClip Next()
		{
			lock (syncLock)
			{
				// InfiniteLoop never ends, so clips come back in array order and wrap around to
				// the first after the last.
				clipSequence.MoveNext();
				return clipSequence.Current;
			}
		}
	}
}
