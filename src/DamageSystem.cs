/*
 * Applies hits to the player. For each entity that gains a Damage component, it emits hurt and hit
 * events and subtracts the configured damage per hit from the pool's beard value. It then flags
 * any active rolling, throwing or chopping entity for destruction, and marks the pool dead when
 * the beard reaches zero.
 */
using System.Collections.Generic;
using Entitas;

[Game]
public class DamageSystem : ISetPool, IReactiveSystem {
    private Pool pool;

    public void SetPool(Pool pool) {
        this.pool = pool;
    }

    public TriggerOnEvent trigger {
        get {
            return GameMatcher.Damage.OnEntityAdded();
        }
    }

    public void Execute(List<Entity> entities) {
        foreach (Entity entity in entities) {
            if (pool.isDead) {
                // Once the pool is dead, the rest of the batch is skipped, including entities
                // after the one that caused death.
                return;
            }
            Events.Get().PlayerHurtState.OnNext(true);
            Events.Get().PlayerHit.OnNext(entity.damage.source);
            int remainingBeard = pool.beard.value - GameController.Instance.config.DamagePerHit();
            pool.ReplaceBeard(remainingBeard);
            if (pool.isRolling) {
                pool.rollingEntity.isDestroy = true;
            }
            if (pool.isThrowing) {
                pool.throwingEntity.isDestroy = true;
            }
            if (pool.isChopping) {
                pool.choppingEntity.isDestroy = true;
            }
            if (remainingBeard == 0) {
                pool.isDead = true;
            }
        }
    }
}
