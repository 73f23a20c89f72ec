/*
 * Each frame, sets an entity's y from its x: amplitude times cos(b·x), mirrored above zero when
 * bounce is set, plus offset. x and z are unchanged, so the wave follows horizontal movement.
 */
using System;
using Entitas;

[Game]
public class SineMoveSystem : ISetPool, IExecuteSystem
{ 
    Group group;
	
	public void SetPool(Pool pool)
    {
        group = pool.GetGroup(Matcher.AllOf(GameMatcher.SineMove, GameMatcher.Position));
    }

    public void Execute()
    {
        foreach (var entity in group.GetEntities())
        {
            var sine = entity.sineMove;
            var position = entity.position;

            // Example: amplitude 2, b 1 and x = π give -2; bounce makes it 2, and offset 1 gives y
            // = 3.
            var y = sine.amplitude * Math.Cos(sine.b * position.x);

            if (sine.bounce)
            {
                y = Math.Abs(y);
            }

            y += sine.offset;
            
            entity.ReplacePosition(position.x, (float)y, position.z);
        }
    }
}
