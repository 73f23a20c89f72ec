/*
 * Each frame, adds gravity times the scaled frame delta to the vertical velocity of every entity
 * with gravity and velocity. The gravity value is read once, in SetPool.
 */
using Entitas;

[Game]
public class GravitySystem : ISetPool, IExecuteSystem
{
    Pool pool; 
    Group group;
    float gravity;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        group = pool.GetGroup(Matcher.AllOf(GameMatcher.Gravity, GameMatcher.Velocity));
        gravity = GameController.Instance.properties.Gravity;
    }

    public void Execute()
    {
        foreach (var entity in group.GetEntities())
        {
            var x = entity.velocity.x;
            // Example: gravity -20 and delta 0.016 lower y velocity by 0.32.
            var y = entity.velocity.y + (gravity * pool.time.delta);
            entity.ReplaceVelocity(x, y);
        }
    }
}
