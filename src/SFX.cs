using System.Linq;
using UnityEngine;

/// <summary>
/// Sound effects from Resources/SFX: single clips by field name, and the sets played at random,
/// each of clips {name}_001 to _00{n}.
/// </summary>
public static class SFX {
	public static AudioClip Coin_01, AxeChop_001, BoulderChop_001, BramblesIn_001, BramblesOut_001;
	public static AudioClip TitleHit_001, TitleHit_002, TitleHit_003;

	public static SoundSet Set;

	public static void Load() {
		foreach (var field in typeof(SFX).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			field.SetValue(null, Clip(field.Name));
		}
		// Never empty: AudioUtils throws on an empty set.
		Set = new SoundSet {
			footsteps = Clips("Footstep", 4),
			jumps = Clips("Jump", 3),
			landings = Clips("Landing", 3),
			rolls = Clips("Roll", 2),
			axeSwings = Clips("AxeSwing", 3),
			punches = Clips("Punch", 3),
			coinGrabs = Clips("CoinGrab", 3),
			ravenHits = Clips("RavenHit", 2),
			eagleHits = Clips("EagleHit", 2),
			boulderHits = Clips("BoulderHit", 3),
			treeHits = Clips("TreeHit", 3)
		};
	}

	static AudioClip Clip(string name) {
		return Resources.Load<AudioClip>("SFX/" + name);
	}

	static AudioClip[] Clips(string name, int n) {
		return Enumerable.Range(1, n).Select(i => Clip(name + "_" + i.ToString("000"))).ToArray();
	}
}
