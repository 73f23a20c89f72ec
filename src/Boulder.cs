/*
 * Breaks a boulder when the player or an axe enters its trigger, playing a different sound for
 * each.
 */
using Assets.Scripts.Utils;
using LorveRo.Meta;
using Utils;
using UnityEngine;

public class Boulder : MonoBehaviour {
	private Animator animator;

	public Boulder(){
	}

	private void Awake(){
		this.animator = base.GetComponentInChildren<Animator>();
	}

	private void OnTriggerEnter2D(Collider2D other){
		bool hitByPlayer = other.gameObject.IsTagged(Tag.Player);
		bool hitByAxe = other.gameObject.IsTagged(Tag.Axe);
		if (hitByPlayer || hitByAxe){
			this.animator.SetTrigger("Die");
		}
		// If both checks pass, the player sound plays, because the axe sound is only the else
		// branch.
		if (hitByPlayer){
			AudioUtils.Play(SFX.Set.boulderHits, 1f);
		} else if (hitByAxe){
			AudioUtils.Play(SFX.BoulderChop_001, 1f);
		}
	}
}
