/*
 * Moves this object up and down along |amplitude · cos(b · x)| as the root's x position changes,
 * giving bounces spaced along x.
 */
using Assets.Scripts.Utils;
using System;
using UnityEngine;

public class Bounce : MonoBehaviour {
	public Transform root;

	public float distance;

	public float cycles;

	public float amplitude;

	private float b;

	public Bounce(){
	}

	private void Awake(){
		// For example, cycles 2 and distance 10 give b ≈ 0.628, so the height repeats every 5
		// units and two bounces fit in 10.
		this.b = this.cycles * (float)Math.PI / this.distance;
	}

	private void Update(){
		Vector3 rootPosition = this.root.parent.localPosition + this.root.localPosition;
		double height = Math.Abs(this.amplitude * Math.Cos(this.b * rootPosition.x));
		base.transform.localPosition = new Vector3(0f, (float)height, 0f);
	}
}
