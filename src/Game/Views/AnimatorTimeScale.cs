/*
 * Keeps an Animator's playback speed equal to each time scale value the game emits. AddTo ends the
 * subscription when this component is destroyed.
 */
using System;
using System.Runtime.CompilerServices;
using UniRx;
using UnityEngine;

namespace Game.Views {
	[RequireComponent(typeof(Animator))]
	public class AnimatorTimeScale : MonoBehaviour {
		private Animator animator;

		public AnimatorTimeScale(){
		}

		private void Awake(){
			animator = GetComponent<Animator>();
		}

		private void Start(){
			GameController.Instance.events.TimeScale.Subscribe(delegate(float t){
				animator.speed = t;
			}).AddTo(this);
		}
	}
}
