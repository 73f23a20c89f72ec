/*
 * Converts the player's logic state into the animation state that PlayerAnimation plays. Run and
 * RunTransition share the Run animation, Roll plays Slide, and any state without a case throws.
 */
using System;
using Meta;

public static class AnimationStateExtension {
	public static AnimationState ToAnimationState(this Player.State state){
		switch (state){
			case Player.State.Run:
				return AnimationState.Run;
			case Player.State.RunTransition:
				return AnimationState.Run;
			case Player.State.Jump:
				return AnimationState.Jump;
			case Player.State.Fall:
				return AnimationState.Fall;
			case Player.State.Roll:
				return AnimationState.Slide;
			case Player.State.Chop:
				return AnimationState.Chop;
			case Player.State.Throw:
				return AnimationState.Throw;
			default:
				throw new Exception("Unknown Player.State: " + state);
		}
	}
}
