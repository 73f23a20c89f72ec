/*
 * Base MonoBehaviour configuration that builds a new game in a pool. Setup stores the pool, seeds
 * the singleton values, creates the player and four scenery spawners, then starts a coroutine.
 * That coroutine waits out the starting respite, installs the stanza director and turns spawning
 * on. OnChangeConfig reruns only that coroutine. StartingBeard, DamagePerHit and CoinChance supply
 * defaults that subclasses may override.
 */
using Entitas;
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using UniRx;

using LorveRo;
using LorveRo.Meta;
using Player;
using LorveRo.Game.Views;
using LorveRo.Game.Features.Director;

namespace LorveRo.Game.Configurations {
	public abstract class BaseConfig : MonoBehaviour, GameConfig {
		protected Pool pool;

		protected BaseConfig() { }

		/// <summary>
		/// The player and scenery exist as soon as this returns, but the director coroutine
		/// finishes only after the respite, so spawning stays off until then.
		/// </summary>
		public virtual void Setup(Pool pool) {
			this.pool = pool;
			SetupProperties();
			SetupPlayer();
			SetupScenery();
			StartCoroutine(SetupDirector());
        }

		/// <summary>
		/// Swaps in the pool and rebuilds only the director; properties, player and scenery are not
		/// recreated here.
		/// </summary>
		public virtual void OnChangeConfig(Pool pool) {
			this.pool = pool;
			StartCoroutine(SetupDirector());
        }

		public virtual int StartingBeard() {
			return 5;
		}

		public virtual int DamagePerHit() {
			return 1;
		}

		public virtual float CoinChance() {
			return 0.45f;
        }

		protected virtual void SetupProperties() {
			var props = GameController.Instance.properties;

			// Resets the singleton state: time delta 0, time scale 1, score 0 with multiplier 1,
			// no coins.
			pool.SetTime(0);
			pool.SetTimeScale(1);
			pool.SetSpeed(props.runSpeed);
			pool.SetScore(0, 1);
			pool.SetCoinCount(0);
			pool.SetBeard(StartingBeard());
		}

		protected virtual void SetupPlayer() {
			var props = GameController.Instance.properties;
			float g = props.Gravity;

			// Launch speed comes from v = sqrt(2|g|h). For example, |g| 20 and height 2.5 give
			// sqrt(100) = 10.
			float maxJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(g) * props.maxJumpHeight);
			float minJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(g) * props.minJumpHeight);
			float remJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(g) * props.remJumpHeight);

			// The player starts at the origin and at rest, in Run for both current and last state,
			// with gravity on and a floor at height 0.
			pool.SetPlayer(maxJumpVelocity, minJumpVelocity, remJumpVelocity)
				.AddPlayerState(Player.State.Run, Player.State.Run, new PlayerStateMachine(pool))
				.AddSceneObject("Views/Lumberjack", null)
				.AddPosition(0, 0, 0)
				.AddVelocity(0, 0)
				.IsGravity(true)
				.AddFloor(0)
				;
		}

		protected virtual void SetupScenery() {
			var props = GameController.Instance.properties;

			// There are three tree layers and one cloud layer; each gets a timer starting at 0 and
			// is destroyed on game over.
			pool.CreateEntity()
				.AddTimer(0)
				.IsDestroyOnGameOver(true)
				.AddRunVelocity(1)
				.AddDecorator(SceneryType.Tree, Prefabs.TreeLayer1, GameObject.Find("Views/GroundAxis/TreeLayer1"), true,
			        Utils.ValueGenerator.For(0.05f, 1.5f),
					Utils.ValueGenerator.ForVector(0, -0.5f, 0, 0),
					Utils.ValueGenerator.For(1f),
					Utils.ValueGenerator.For(1),
					Utils.ValueGenerator.For(0.5f));

			pool.CreateEntity()
				.AddTimer(0)
				.IsDestroyOnGameOver(true)
				.AddRunVelocity(1)
				.AddDecorator(SceneryType.Tree, Prefabs.TreeLayer2, GameObject.Find("Views/GroundAxis/TreeLayer2"), true,
					Utils.ValueGenerator.For(1f, 2f),
					Utils.ValueGenerator.ForVector(0, -1.5f, 0, -0.5f),
					Utils.ValueGenerator.For(0.6f, 0.8f),
					Utils.ValueGenerator.For(1),
					Utils.ValueGenerator.For(0.25f));

			pool.CreateEntity()
				.AddTimer(0)
				.IsDestroyOnGameOver(true)
				.AddRunVelocity(1)
				.AddDecorator(SceneryType.Tree, Prefabs.TreeLayer3, GameObject.Find("Views/GroundAxis/TreeLayer3"), true,
					Utils.ValueGenerator.For(1f, 1.25f),
					Utils.ValueGenerator.ForVector(0, -1.5f, 0, -0.5f),
					Utils.ValueGenerator.For(0.5f, 0.7f),
					Utils.ValueGenerator.For(1),
					Utils.ValueGenerator.For(0.1f));

			// Clouds use half the run speed, both as a run velocity factor and as an explicit
			// negative x velocity; runSpeed 8 gives -4.
			pool.CreateEntity()
				.AddTimer(0)
				.IsDestroyOnGameOver(true)
				.AddRunVelocity(0.5f)
				.AddVelocity(0.5f * -props.runSpeed, 0)
				.AddDecorator(SceneryType.Cloud, Prefabs.Cloud, GameObject.Find("Views/SkyAxis"), true,
			        Utils.ValueGenerator.For(2f, 4f),
					Utils.ValueGenerator.ForVector(0, 15, 1, 17),
					Utils.ValueGenerator.For(1f),
					Utils.ValueGenerator.For(1, 2),
					Utils.ValueGenerator.For(0.01f, 0.05f));
		}

		protected virtual IEnumerator SetupDirector() {
			var game = GameController.Instance;

			// The shout is issued before the respite wait, so it appears as soon as the coroutine
			// starts.
			Views.Views.Instance.ui.shout.DoShout(2.0f, "Go Lumberjack, Go!");
			yield return new WaitForSeconds(game.properties.startingRespite);

			// Stanzas are parsed from the text asset on every run, so each setup or config change
			// builds a new sequence.
			var stanzas = Stanza.Parse(Texts.Stanzas.text);
			var stanzaSeq = new LevelWindowStanzaSequence(stanzas);

			// Each completed level is written into the shared Level value, which drives the shout
			// subscription below.
			stanzaSeq.OnLevelComplete += (int lvl) => {
				game.events.Level.Value = lvl;
            };

			pool.SetDirector(stanzaSeq).IsDestroyOnGameOver(true);

			// Spawning is turned on only after the director exists.
			pool.isSpawn = true;

			// Skip(1) drops the value present at subscription, so only later level changes trigger
			// a shout; AddTo ties the subscription's disposal to this component.
			game.events.Level
				.Skip(1)
				.Subscribe(_ => {
					Views.Views.Instance.ui.shout.DoShout(4.0f, null);
				})
				.AddTo(this);
        }
	}
}
