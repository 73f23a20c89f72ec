// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: parts of a GameObject.
// The engine calls their message methods (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy, OnTriggerEnter2D/Exit2D), public or private, found by name; MonoBehaviours run coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, enabledCalled, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }

		internal virtual bool IsEnabled => true;

		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool on = true;

		internal override bool IsEnabled => on;

		/// <summary>Turning it on or off calls OnEnable / OnDisable while the object is active.</summary>
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (!awoken || !go.Live) return;
				if (value && !enabledCalled) { enabledCalled = true; Engine.Send(this, "OnEnable"); }
				else if (!value && enabledCalled) { enabledCalled = false; Engine.Send(this, "OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now, and the rest over the next frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Run(co);
			return co;
		}

		public void StopAllCoroutines() {
			foreach (var co in Engine.coroutines) if (co.owner == this) co.done = true;
		}
	}

	/// <summary>Base of what a coroutine can yield to wait.</summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		/// <summary>Counts scaled time (Time.time).</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal double resumeAt;
		internal int lastFrame;
		internal bool done;
		internal Coroutine() { }
	}
}
