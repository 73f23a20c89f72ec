/*
 * Keeps a particle system's playback speed equal to each time scale value the game emits. AddTo
 * ends the subscription when this component is destroyed.
 */
using System;
using System.Runtime.CompilerServices;
using UniRx;
using UnityEngine;

namespace Game.Views {
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleSystemTimeScale : MonoBehaviour {
		private ParticleSystem particles;

		public ParticleSystemTimeScale(){
		}

		private void Awake(){
			particles = GetComponent<ParticleSystem>();
		}

		private void Start(){
			GameController.Instance.events.TimeScale.Subscribe(delegate(float t){
				particles.playbackSpeed = t;
			}).AddTo(this);
		}
	}
}
