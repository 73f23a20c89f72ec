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
		bool flag = other.gameObject.IsTagged(Tag.Player);
		bool flag2 = other.gameObject.IsTagged(Tag.Axe);
		// Player and axe hits both play the death animation; only the sound differs.
		if (flag || flag2){
			this.animator.SetTrigger("Die");
		}
		if (flag){
			AudioUtils.Play(SFX.Set.boulderHits, 1f);
		} else if (flag2){
			AudioUtils.Play(SFX.BoulderChop_001, 1f);
		}
	}
}
