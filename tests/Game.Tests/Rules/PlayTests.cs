/*
 * Tests the play rules one system at a time, each driven by calling Execute on it. Collisions turn
 * player contacts into coin pickups or damage entities, and each obstacle has its own cooldown
 * measured in engine time. Damage takes beard per hit and cancels moves until death. Lifetime,
 * velocity and score read the frame delta and speed from the pool, so each test sets those first.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using LorveRo.Game.Configurations;
using LorveRo.Meta;
using UniRx;
using UnityEngine;
using Xunit;

namespace Rules {
  public class Collisions : World {
    readonly Systems collisions;
    readonly Entity stanza;

    public Collisions() {
      Base();
      Pool.SetCoinCount(3);
      stanza = Pool.CreateEntity();
      collisions = Run<CollisionSystem>();
    }

    Entity Hit(Entity other, Tag tag = Tag.Player) {
      // Makes a collision with the given tag between other and the stanza and runs one collision
      // pass. Every collision entity must be consumed, whether or not it did anything.
      var collision = Pool.CreateCollision(tag, other, stanza);
      collisions.Execute();
      Assert.True(collision.isDestroy);
      return collision;
    }

    static Entity Obstacle(string name) =>
      Pool.CreateEntity().AddObstacle(ObstacleType.Raven, 1).AddView(new GameObject(name));

    [Fact]
    public void The_player_collects_a_coin_and_it_goes_but_other_tags_collect_nothing() {
      var coin = Pool.CreateEntity().AddCoin(2);
      // A coin worth 2 on a count of 3. An axe contact leaves the count at 3 and keeps the coin.
      Hit(coin, Tag.Axe);
      Assert.Equal(3, Pool.coinCount.value);
      Assert.False(coin.isDestroy);
      var hit = Hit(coin);
      // The player's contact raises the count to 5 and removes the coin. It records no damage and
      // no stanza hit.
      Assert.Equal(5, Pool.coinCount.value);
      Assert.True(coin.isDestroy);
      Assert.False(hit.hasDamage || stanza.hasStanzaStats);
    }

    [Fact]
    public void An_obstacle_damages_once_per_ten_seconds_of_level_time_and_marks_its_stanza_hit() {
      Entity a = Obstacle("A"), b = Obstacle("B");
      Assert.Equal(ObstacleType.Raven, Hit(a).damage.source);
      Assert.True(stanza.stanzaStats.wasHit);
      // After 9.5 s, A is still within its cooldown but B has its own. One more second takes A
      // past 10 s, and it damages again.
      Engine.Step(9.5f);
      Assert.False(Hit(a).hasDamage);
      Assert.True(Hit(b).hasDamage);
      Engine.Step(1);
      Assert.True(Hit(a).hasDamage);
    }
  }

  public class Damage : World {
    readonly GameController game;
    readonly Systems damage;
    readonly List<ObstacleType> hits = new List<ObstacleType>();

    public Damage() {
      game = Game<StandardConfig>();
      damage = Run<DamageSystem>();
      game.events.PlayerHit.Subscribe(hits.Add);
    }

    /// <summary>
    /// Adds one damage entity per source and handles them all in a single pass.
    /// </summary>
    void Hit(params ObstacleType[] sources) {
      foreach (var source in sources) {
        Pool.CreateEntity().AddDamage(source);
      }
      damage.Execute();
    }

    [Fact]
    public void Each_hit_in_a_batch_takes_beard_hurts_and_cancels_any_move() {
      Pool.SetBeard(5);
      Pool.isRolling = Pool.isChopping = Pool.isThrowing = true;
      var moves = new[] { Pool.rollingEntity, Pool.choppingEntity, Pool.throwingEntity };
      Hit(ObstacleType.Boulder, ObstacleType.Eagle);
      // A beard of 5 minus one per hit in the batch leaves 3. The hits are compared sorted, so any
      // publish order passes.
      Assert.Equal(3, Pool.beard.value);
      Assert.Equal(new[] { ObstacleType.Boulder, ObstacleType.Eagle }, hits.OrderBy(h => h));
      Assert.True(game.events.PlayerHurtState.Value);
      Assert.All(moves, m => Assert.True(m.isDestroy));
      Assert.False(Pool.isDead);
    }

    [Fact]
    public void The_hit_that_takes_the_last_beard_kills_and_later_hits_do_nothing() {
      Pool.SetBeard(1);
      // With a beard of 1 the first hit kills. Only Bramble is reported, so the Eagle in the same
      // batch and the later Raven do nothing.
      Hit(ObstacleType.Bramble, ObstacleType.Eagle);
      Assert.True(Pool.isDead);
      Hit(ObstacleType.Raven);
      Assert.Equal(0, Pool.beard.value);
      Assert.Equal(new[] { ObstacleType.Bramble }, hits);
    }
  }

  public class Motion : World {
    public Motion() {
      Base();
    }

    [Fact]
    public void A_lifetime_counts_down_by_the_frame_delta_and_its_entity_goes_when_time_runs_out() {
      Pool.SetTime(0.4f);
      var lifetime = Run<LifetimeSystem>();
      var e = Pool.CreateEntity().AddLifetime(1f);
      // With a delta of 0.4 on a lifetime of 1, the remaining time goes to 0.6, then 0.2. The
      // third pass marks the entity destroyed and leaves 0.2 instead of going negative.
      lifetime.Execute();
      Assert.Equal(1f, e.lifetime.initial);
      Assert.Equal(0.6f, e.lifetime.remaining, 4);
      lifetime.Execute();
      Assert.Equal(0.2f, e.lifetime.remaining, 4);
      Assert.False(e.isDestroy);
      lifetime.Execute();
      Assert.True(e.isDestroy);
      Assert.Equal(0.2f, e.lifetime.remaining, 4);
    }

    [Fact]
    public void Own_and_run_velocity_add_up_and_parallax_scales_the_sum() {
      Pool.SetTime(0.5f);
      Pool.SetSpeed(6);
      var velocity = Run<VelocitySystem>();
      var e = Pool.CreateEntity().AddPosition(10, 1, 2).AddVelocity(2, 3).AddRunVelocity(1).AddParallax(0.5f);
      // x changes by (2 - 6 × 1) × 0.5 × 0.5 = -1, so it goes from 10 to 9. y changes by 3 × 0.5 ×
      // 0.5 = 0.75, so it goes from 1 to 1.75. z has no velocity and stays 2.
      velocity.Execute();
      Assert.Equal((9f, 1.75f, 2f), (e.position.x, e.position.y, e.position.z));
    }

    [Fact]
    public void An_entity_whose_velocities_cancel_keeps_its_position_untouched() {
      Pool.SetTime(0.5f);
      Pool.SetSpeed(6);
      var velocity = Run<VelocitySystem>();
      var e = Pool.CreateEntity().AddPosition(1, 1, 0).AddVelocity(6, 0).AddRunVelocity(1);
      var before = e.position;
      velocity.Execute();
      // An own velocity of 6 against run velocity 1 at speed 6 nets zero. The position component
      // is then never replaced and stays the same object.
      Assert.Same(before, e.position);
    }

    [Theory]
    [InlineData(false, 1f, 0.16f)]
    [InlineData(true, 1f, 0f)]
    [InlineData(false, 0f, 0f)]
    public void The_score_grows_by_speed_times_multiplier_times_delta_unless_dead_or_stopped(bool dead, float timeScale, float gain) {
      Pool.SetTime(0.016f);
      Pool.SetSpeed(5);
      Pool.SetScore(10, 2);
      Pool.SetTimeScale(timeScale);
      Pool.isDead = dead;
      // While alive, the score gains speed 5 × multiplier 2 × delta 0.016 = 0.16. When dead, or at
      // time scale 0, it gains nothing, and the multiplier is never changed.
      Run<ScoreSystem>().Execute();
      Assert.Equal(10 + gain, Pool.score.value, 4);
      Assert.Equal(2, Pool.score.multiplier);
    }
  }
}
