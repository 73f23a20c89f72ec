using Entitas;

/// <summary>
/// Destroys the entities flagged Destroy. Runs last, after RemoveViewSystem took their views.
/// </summary>
[Game]
public class DestroySystem : ISetPool, IExecuteSystem
{
    Pool pool;
    Group destroyed;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        destroyed = pool.GetGroup(GameMatcher.Destroy);
    }

    public void Execute()
    {
        foreach (var entity in destroyed.GetEntities())
        {
            pool.DestroyEntity(entity);
        }
    }
}
