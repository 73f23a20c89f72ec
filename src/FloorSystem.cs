/*
 * Each frame, keeps floor entities from sinking below their floor height: the entity is snapped
 * onto it and its vertical speed is zeroed, while its horizontal speed is kept.
 */
using Entitas;

[Game]
public class FloorSystem : IExecuteSystem, ISetPool
{
    Group group;

    public void SetPool(Pool pool)
    {
        group = pool.GetGroup(Matcher.AllOf(GameMatcher.Floor, GameMatcher.Position));
    }

    public void Execute()
    {
        foreach (var entity in group.GetEntities())
        {
            if (entity.position.y < entity.floor.y)
            {
                // Velocity is read without a check, so entities in this group are expected to
                // carry a velocity too.
                entity.ReplaceVelocity(entity.velocity.x, 0);
                entity.ReplacePosition(entity.position.x, entity.floor.y, entity.position.z);
            } 
        }
    }
}
