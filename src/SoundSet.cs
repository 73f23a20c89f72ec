/*
 * Groups audio clip arrays, one array for each kind of game sound.
 */
using UnityEngine;

public struct SoundSet {
	public AudioClip[] footsteps, jumps, landings, rolls, axeSwings, punches, coinGrabs, ravenHits, eagleHits, boulderHits, treeHits;
}
