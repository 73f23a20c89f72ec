/*
 * Plays one particle burst, either at a fixed point or tracking a GameObject, and disables itself
 * once the system stops.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticlePlayer : MonoBehaviour {
	private ParticleSystem particles;

	private GameObject follow;

	public ParticlePlayer(){
	}

	private void Awake(){
		this.particles = base.GetComponent<ParticleSystem>();
	}

	private void Update(){
		if (!this.particles.isPlaying){
			// Staying disabled until the next PlayAt or PlayFollowing is what lets OnEnable start
			// playback again.
			base.enabled = false;
			return;
		}
		if (this.follow != null)
		{
			base.transform.position = this.follow.transform.position;
		}
	}

	private void OnEnable(){
		this.particles.Play();
	}

	public void PlayFollowing(GameObject toFollow){
		base.transform.position = toFollow.transform.position;
		this.follow = toFollow;
		// If the component is already enabled, OnEnable does not fire again, so a burst that is
		// still playing is moved rather than restarted.
		base.enabled = true;
	}

	public void PlayAt(Vector3 position){
		this.follow = null;
		base.transform.position = position;
		base.enabled = true;
	}
}
