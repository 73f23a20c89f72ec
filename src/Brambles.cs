/*
 * Starts bramble particles and an entry sound when the player enters the trigger, and stops them
 * with an exit sound on leaving, through the shared particle pool.
 */
using UnityEngine;
using LorveRo.Meta;
using Utils;

public class Brambles : MonoBehaviour {
	public Brambles(){
	}

	private void OnTriggerEnter2D(Collider2D c){
		if (c.gameObject.IsTagged(Tag.Player)){
			LorveRo.Game.Views.Views.Instance.particlePool.EnterBrambles();
			AudioUtils.Play(SFX.BramblesIn_001, 1f);
		}
	}

	private void OnTriggerExit2D(Collider2D c){
		if (c.gameObject.IsTagged(Tag.Player)){
			LorveRo.Game.Views.Views.Instance.particlePool.LeaveBrambles();
			AudioUtils.Play(SFX.BramblesOut_001, 1f);
		}
	}
}
