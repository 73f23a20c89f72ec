/*
 * Records each collision as a new entity holding the primary tag, the entity that was hit and the
 * stanza containing it.
 */
using Entitas;
using UnityEngine;

using LorveRo.Meta;

[Game]
public class CollisionComponent : IComponent {
	public Tag primaryTag;
	public Entity secondary;
	public Entity containingStanza;
}


public static class CollisionComponentExtensions {
	public static Entity CreateCollision(this Pool pool, Tag primaryTag, Entity secondary, Entity stanza) {
		var entity = pool.CreateEntity();
		entity.AddCollision(primaryTag, secondary, stanza);

		// The coin is checked first, so an entity with both a coin and an obstacle only
		// contributes its coin.
		if (secondary.hasCoin) {
			entity.AddCoin(secondary.coin.value);
		} else if (secondary.hasObstacle) {
			var obstacle = secondary.obstacle;
			entity.AddObstacle(obstacle.type, obstacle.lines);
		}

		return entity;
	}
}
