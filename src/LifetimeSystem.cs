/*
 * For entities that received a Lifetime component, subtracts the scaled frame delta from the
 * remaining time. A positive result is stored back; zero or less flags the entity for destruction.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

[Game]
public class LifetimeSystem : ISetPool, IReactiveSystem
{
    Pool pool;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
    }

    public TriggerOnEvent trigger
    {
        get { return GameMatcher.Lifetime.OnEntityAdded(); }
    }

    public void Execute(List<Entity> entities)
    {
        var deltaTime = pool.time.delta;
        foreach (var entity in entities)
        {
            // An entity collected by the trigger may have lost its lifetime before execution, so
            // it is skipped.
            if (!entity.hasLifetime)
            {
                continue;
            }

            var time = entity.lifetime.remaining - deltaTime;
            // Example: 0.5 remaining and delta 0.02 store 0.48; 0.01 remaining destroys the
            // entity.
            if (time > 0)
            {
                entity.ReplaceLifetimeRemaining(time);
            }
            else
            {
                entity.isDestroy = true;
            }
        }
    }
}
