// Stand-in for the Unity engine's Animator, AnimatorStateInfo and StateMachineBehaviour. A played or triggered
// state (named after the Play state or the trigger) runs for stateDuration seconds of Time.deltaTime * speed,
// then ends and calls OnStateExit on the behaviours attached to the animator (AddBehaviour).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo { }

	public class Animator : Behaviour
	{
		/// <summary>How long every state lasts, in seconds of Time.deltaTime * speed (host-settable).</summary>
		public float stateDuration = 0.5f;
		/// <summary>The behaviours told when a state ends (all states share them).</summary>
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		public float speed { get; set; } = 1f;

		List<string> layers = new List<string> { "Base Layer" };
		// the running state is not copied by Instantiate
		[NonSerialized] string state;
		[NonSerialized] int stateLayer;
		[NonSerialized] float stateTime;

		public void AddBehaviour(StateMachineBehaviour behaviour) => behaviours.Add(behaviour);

		/// <summary>Layer names get an index on first use; "Base Layer" is 0.</summary>
		public int GetLayerIndex(string layerName) {
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
		public void SetLayerWeight(int layerIndex, float weight) { }

		/// <summary>Starts the state named like the trigger, replacing the running one without its exit.</summary>
		public void SetTrigger(string name) => Enter(name, 0, 0f);

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) =>
			Enter(stateName, layer < 0 ? 0 : layer, Mathf.Clamp01(normalizedTime) * stateDuration);

		void Enter(string name, int layer, float time) {
			state = name;
			stateLayer = layer;
			stateTime = time;
		}

		void Update() {
			if (state == null) return;
			stateTime += Time.deltaTime * speed;
			if (stateTime < stateDuration) return;
			state = null;
			foreach (var b in behaviours.ToArray()) b.OnStateExit(this, new AnimatorStateInfo(), stateLayer);
		}
	}
}
