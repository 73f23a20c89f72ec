/*
 * Each frame, moves positioned entities by their velocity plus a run velocity. The run velocity is
 * its factor times the negated pool speed, so a positive factor moves an entity left. Entities
 * with a near-zero total are skipped; otherwise both axes are scaled by any parallax factor, and
 * delta times velocity is added to x and y. z is unchanged.
 */
using Entitas;
using Meta;
using Utils;

[Game]
public class VelocitySystem : ISetPool, IExecuteSystem
{
    Pool pool;
    Group group;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        // The group takes every positioned entity that has either a velocity or a run velocity.
        group = pool.GetGroup(Matcher.AllOf(GameMatcher.Position)
            .AnyOf(GameMatcher.Velocity, GameMatcher.RunVelocity));
    }
	
	public void Execute()
    { 
        foreach (var entity in group.GetEntities())
        {
            var velocityX = 0f;
            var velocityY = 0f;
            if (entity.hasVelocity)
            {
                velocityX += entity.velocity.x;
                velocityY += entity.velocity.y;
            }
            if (entity.hasRunVelocity)
            { 
                // Example: factor 1, speed 5 and no own velocity give -5; parallax 0.5 makes it
                // -2.5, and delta 0.02 moves x by -0.05.
                velocityX += entity.runVelocity.factor * (-pool.speed.value);
            }
            // Entities with no effective motion are skipped, so their Position is not replaced.
            if (velocityX.NearZero() && velocityY.NearZero())
            {
                continue;
            }
            if (entity.hasParallax)
            {
                velocityX *= entity.parallax.factor;
                velocityY *= entity.parallax.factor;
            }
            var x = entity.position.x + velocityX * pool.time.delta;
            var y = entity.position.y + velocityY * pool.time.delta;
            var z = entity.position.z;
            entity.ReplacePosition(x, y, z);
        }
    }
}
