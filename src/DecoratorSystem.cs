using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Places scenery for each decorator: when its Timer runs out (in scaled time) it puts
/// `multiplicity` copies of its prefab under its parent, off the right edge of the screen plus
/// `offset`, each with its own scale and parallax, moving with the decorator's RunVelocity and
/// Velocity; then the timer restarts from `period`. A preDecorate decorator first fills the screen
/// as if it had been running all along.
/// </summary>
[Game]
public class DecoratorSystem : ISetPool, IExecuteSystem
{
    Pool pool;
    Group decorators;
    Meta.CameraProperties camProps;
    readonly HashSet<Entity> seen = new HashSet<Entity>();

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        decorators = pool.GetGroup(Matcher.AllOf(GameMatcher.Decorator, GameMatcher.Timer));
        camProps = Meta.AppCon.Instance.CamProps;
    }

    float SpawnX
    {
        get { return camProps.worldBounds.right + camProps.margin; }
    }

    public void Execute()
    {
        foreach (var entity in decorators.GetEntities())
        {
            if (seen.Add(entity) && entity.decorator.preDecorate)
            {
                PreDecorate(entity);
            }
            var remaining = entity.timer.remaining - pool.time.delta;
            if (remaining <= 0)
            {
                Decorate(entity, 0);
                remaining = entity.decorator.period.Next();
            }
            entity.ReplaceTimer(remaining);
        }
    }

    /// <summary>
    /// Places the batches that would have been placed earlier, each moved left by as far as it
    /// would have travelled since, until a batch falls off the left edge.
    /// </summary>
    void PreDecorate(Entity entity)
    {
        if (Speed(entity) <= 0)
        {
            return;
        }
        var elapsed = 0f;
        do
        {
            elapsed += entity.decorator.period.Next();
        } while (Decorate(entity, elapsed));
    }

    /// <summary>
    /// Places one batch as it would be `elapsed` seconds after being placed. False when a copy
    /// would already be left of the screen; the batch stops there.
    /// </summary>
    bool Decorate(Entity entity, float elapsed)
    {
        var decorator = entity.decorator;
        var count = decorator.multiplicity.Next();
        for (int i = 0; i < count; i++)
        {
            var offset = decorator.offset.Next();
            var scale = decorator.scale.Next();
            var parallax = decorator.parallaxFactor.Next();
            var x = SpawnX + offset.x - Speed(entity) * parallax * elapsed;
            if (x < camProps.worldBounds.left)
            {
                return false;
            }
            var copy = pool.CreateEntity()
                .AddPrefab(decorator.prefab, decorator.parent, Vector3.one * scale)
                .AddPosition(x, offset.y, 0)
                .AddScenery(decorator.sceneryType)
                .AddParallax(parallax);
            if (entity.hasRunVelocity)
            {
                copy.AddRunVelocity(entity.runVelocity.factor);
            }
            if (entity.hasVelocity)
            {
                copy.AddVelocity(entity.velocity.x, entity.velocity.y);
            }
        }
        return true;
    }

    /// <summary>
    /// Leftward speed of the decorator's copies before parallax, as VelocitySystem moves them.
    /// </summary>
    float Speed(Entity entity)
    {
        var speed = entity.hasRunVelocity ? entity.runVelocity.factor * pool.speed.value : 0;
        return entity.hasVelocity ? speed - entity.velocity.x : speed;
    }
}
