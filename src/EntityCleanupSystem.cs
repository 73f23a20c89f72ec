/*
 * Each frame, destroys positioned scenery entities that have drifted outside the camera's world
 * bounds widened by a margin. The limits are computed once in SetPool, so later changes to the
 * camera properties are not picked up.
 */
using Entitas;
using UnityEngine;

public class EntityCleanupSystem : ISetPool, IExecuteSystem
{
    Group scenery;
    float leftBounds;
    float rightBounds;
    float lowerBounds;

    public void SetPool(Pool pool)
    {
        scenery = pool.GetGroup(Matcher.AllOf(GameMatcher.Position, GameMatcher.Scenery));
        var props = Meta.AppCon.Instance.CamProps;
        leftBounds = props.worldBounds.left - props.margin;
        // The right limit sits two margins past the edge, while the left and lower limits sit one
        // margin out.
        rightBounds = props.worldBounds.right + (props.margin * 2);
        lowerBounds = props.worldBounds.lower - props.margin;
    }

    public void Execute()
    {
        foreach (var entity in scenery.GetEntities())
        {
            if (LeftBoundsOut(entity) || RightBoundsOut(entity) || LowerBoundsOut(entity))
            {
                entity.isDestroy = true;
            }
        }
    }

    private bool LeftBoundsOut(Entity e)
    {      
        // Example: world left -10 and margin 2 give a limit of -12, so x = -12.5 is destroyed.
        return e.position.x < leftBounds;
    }
    
    private bool RightBoundsOut(Entity e)
    {
        return e.position.x > rightBounds;
    }

    private bool LowerBoundsOut(Entity e)
    {
        return e.position.y < lowerBounds;
    }
}
