/*
 * Switches the axe's hit collider on between the animation's chop start and chop end events,
 * playing a randomized swing sound on start.
 */
using UniRx;
using UnityEngine;
using Utils;

public class PlayerAxe : MonoBehaviour {
	private Collider2D axe;

	private Coroutine chopDelay;

	private IAudioRandomizer axeSwings;

	public PlayerAxe(){
	}

	private void Awake(){
		this.axe = base.GetComponent<Collider2D>();
		// The collider stays off until the first chop, so the axe cannot hit anything before then.
		this.axe.enabled = (false);
		axeSwings = AudioUtils.CreateRandomizer(SFX.Set.axeSwings);
	}

	private void Start(){
		Events events = Events.Get();
		events.AnimChopStart.Subscribe(this.StartChop).AddTo(this);
		events.AnimChopEnd.Subscribe(this.EndChop).AddTo(this);
		// A cancelled chop also switches the collider off, which covers chops interrupted before
		// the end event.
		events.PlayerChopCancel.Subscribe(this.EndChop).AddTo(this);
	}

	private void StartChop(Unit u){
		AudioUtils.Play(this.axeSwings, 1f);
		this.axe.enabled = (true);
	}

	private void EndChop(Unit u){
		this.axe.enabled = (false);
	}
}
