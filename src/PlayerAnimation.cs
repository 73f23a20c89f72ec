/*
 * Drives the player's Spine skeleton. It plays the named animation for each state the state stream
 * emits and trims beard attachments as the beard count falls. It also blinks the eyes at random
 * intervals and turns Spine events into game events. The Spine time scale is the game time scale
 * times the current state's own multiplier. Slide and Hurt chain follow-up work through completion
 * callbacks attached to their track entries.
 */
using Assets.Scripts.Meta;
using Assets.Scripts.Utils;
using LorveRo.Meta;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Spine.Unity;
using EventDelegate = Spine.AnimationState.EventDelegate;
using CompleteDelegate = Spine.AnimationState.CompleteDelegate;

[RequireComponent(typeof(SkeletonAnimation))]
public class PlayerAnimation : MonoBehaviour {
	public OutfitSelection outfitSelection;

	private SkeletonAnimation anim;

	/// <summary>
	/// EnterState indexes this directly, so any state that arrives without an entry makes the
	/// lookup throw.
	/// </summary>
	private Dictionary<AnimationState, AnimationStateInfo> animStates;

	private float stateTimeScale = 1f;

	public PlayerAnimation(){
	}

	private void Awake(){
		this.anim = base.GetComponent<SkeletonAnimation>();
		this.animStates = new Dictionary<AnimationState, AnimationStateInfo>();
		this.animStates[AnimationState.Run] = new AnimationStateInfo{
			name = "Run", 
			loop = true
		};
		this.animStates[AnimationState.Jump] = new AnimationStateInfo{
			name = "Jump"
		};
		this.animStates[AnimationState.Chop] = new AnimationStateInfo{
			name = "RunAttack"
		};
		this.animStates[AnimationState.Throw] = new AnimationStateInfo{
			name = "RunThrow"
		};
		this.animStates[AnimationState.Fall] = new AnimationStateInfo{
			name = "Fall"
		};
		this.animStates[AnimationState.Failure] = new AnimationStateInfo{
			name = "Failure"
		};
		// Plays SlideIn at double speed and chains to SlideOut when it completes.
		this.animStates[AnimationState.Slide] = new AnimationStateInfo{
			name = "SlideIn",
			timescale = 2f,
			complete = SlideOut
		};
		this.animStates[AnimationState.Hurt] = new AnimationStateInfo{
			name = "Hurt",
			complete = HurtDone
		};
	}

	private void Start(){
		this.anim.state.Event += this.OnEvent;
		Events events = Events.Get();
		events.Beard.Subscribe(SetBeard);
		events.PlayerAnimationState.Subscribe(EnterState);
		StartCoroutine(Blink());
		GameController.Instance.events.TimeScale.
			Subscribe(delegate(float t){
				// Multiplying by stateTimeScale keeps a state's own speed, such as 2 for Slide,
				// when the game time scale changes.
				anim.state.TimeScale = t * stateTimeScale;
			}).AddTo(this);
	}

	private void SlideOut(Spine.AnimationState state, Int32 trackIndex, Int32 loopCount){
		// Resetting the bones stops SlideIn's final pose from carrying into SlideOut.
		this.anim.skeleton.SetBonesToSetupPose();
		this.anim.state.TimeScale = 2f;
		this.anim.state.SetAnimation(0, "SlideOut", false);
	}

	private void HurtDone(Spine.AnimationState state, Int32 trackIndex, Int32 loopCount){
		// Restores the base eyes and beard and reports the hurt state as over, which lets Blink
		// swap the eyes again.
		this.anim.skeleton.SetAttachment("Eyes", "BaseEyes");
		this.anim.skeleton.SetAttachment("Beard", "BaseBeard");
		Events.Get().PlayerHurtState.OnNext(false);
	}

	private void EnterState(AnimationState state){
		AnimationStateInfo animationStateInfo = this.animStates[state];
		// Resetting to the setup pose stops bones keyed by the previous animation from keeping
		// their old values.
		this.anim.skeleton.SetBonesToSetupPose();
		this.stateTimeScale = animationStateInfo.timescale;
		this.anim.state.TimeScale = Events.Get().TimeScale.Value * this.stateTimeScale;
		Spine.TrackEntry trackEntry = this.anim.state.SetAnimation(0, animationStateInfo.name, animationStateInfo.loop);
		if (animationStateInfo.complete != null){
			// The callback is attached to this track entry only, so it is not carried over to
			// later animations.
			trackEntry.Complete += animationStateInfo.complete;
		}
	}

	private void SetBeard(int beard){
		if (beard == 0){
			this.EnterState(AnimationState.Failure);
			return;
		}
		// For example, beard 3 keeps the slots at index 0 and 1 and clears every later slot, while
		// beard 1 clears them all. Slots are only cleared here, never restored.
		int keptSlots = beard - 1;
		int slotIndex = 0;
		foreach (string item in Outfits.Beards.Slots){
			if (slotIndex >= keptSlots){
				this.anim.skeleton.SetAttachment(item, null);
			}
			slotIndex++;
		}
		this.outfitSelection.UpdateMaterials();
	}

	private IEnumerator Blink(){
		while (true){
			float wait = UnityEngine.Random.Range(2f, 5f);
			yield return new WaitForSeconds(wait);
			// Eye swaps are skipped while hurt, so the eyes shown during the hurt state are not
			// overwritten.
			if (!Events.Get().PlayerHurtState.Value){
				this.anim.skeleton.SetAttachment("Eyes", "EyesBlink");
			}
			yield return new WaitForSeconds(0.2f);
			if (!Events.Get().PlayerHurtState.Value){
				this.anim.skeleton.SetAttachment("Eyes", "BaseEyes");
			}
		}
	}

	private void OnEvent(Spine.AnimationState state, Int32 trackIndex, Spine.Event spev){
		Events events = Events.Get();
		// Event names other than these three are ignored. ChopStart and ChopEnd drive PlayerAxe's
		// hit collider.
		switch (spev.Data.Name){
			case "Footsteps":
				UniRxUtils.OnNext(events.Footstep);
				break;
			case "ChopStart":
				UniRxUtils.OnNext(events.AnimChopStart);
				break;
			case "ChopEnd":
				UniRxUtils.OnNext(events.AnimChopEnd);
				break;
		}
	}
}
