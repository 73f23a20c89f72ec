/*
 * Shrinks a shadow as the followed object rises. An optional sine wobble is driven by the game's
 * own time delta.
 */
using Assets.Scripts.Utils;
using System;
using UnityEngine;

public class BounceShadow : MonoBehaviour {
	public Transform follow;

	public bool wobble;

	public float wobbleAmount;

	public float wobbleFrequency;

	private float baseScale;

	private float wobbleAngularFreq;

	private float period;

	private float time;

	public BounceShadow(){
	}

	private void Awake(){
		this.baseScale = base.transform.localScale.x;
		this.wobbleAngularFreq = (float)(2.0 * Math.PI * this.wobbleFrequency);
		this.period = 1f / this.wobbleFrequency;
		this.time = 0f;
	}

	private void Update(){
		float delta = GameController.Instance.gamePool.Pool.time.delta;
		// Wrapping at one period leaves the sine value unchanged while keeping the time small.
		this.time = (this.time + delta) % this.period;
		float height = this.follow.localPosition.y;
		// For example, at height 4 the divisor is 2, so the shadow is half its starting size; at
		// height 0 it keeps full size.
		float scale = this.baseScale / (height / 4f + 1f);
		if (this.wobble){
			scale *= 1f + this.wobbleAmount * (float)Math.Sin(this.wobbleAngularFreq * this.time);
		}
		base.transform.localScale = new Vector3(scale, scale, 1f);
	}
}
