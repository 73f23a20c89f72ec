/*
 * Describes one animation: its Spine name, looping flag, time scale multiplier and an optional
 * completion callback.
 */
using Spine;

public class AnimationStateInfo {
	public string name;
	public bool loop;
	public Spine.AnimationState.CompleteDelegate complete;
	public float timescale = 1f;
}
