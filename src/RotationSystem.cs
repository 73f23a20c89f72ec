/*
 * Each frame, advances the rotation angle of entities with rotation and angular velocity by omega
 * times the scaled frame delta.
 */
using Entitas;
using Utils;

[Game]
public class RotationSystem : ISetPool, IExecuteSystem
{
    Pool pool;
    Group group;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        group = pool.GetGroup(Matcher.AllOf(GameMatcher.Rotation, GameMatcher.AngularVelocity));
    }

    public void Execute()
    {
        foreach (var entity in group.GetEntities())
        {
            var omega = 0f;
            if (entity.hasAngularVelocity)
            {
                omega += entity.angularVelocity.omega;
            }

            // Skipping a near-zero omega avoids replacing the rotation when it would not change.
            if (omega.NearZero())
            {
                continue;
            }

            // Example: omega 90 and delta 0.02 add 1.8 to the angle.
            var angle = entity.rotation.angle + (omega * pool.time.delta);
            entity.ReplaceRotation(angle);
        }
    }
}
