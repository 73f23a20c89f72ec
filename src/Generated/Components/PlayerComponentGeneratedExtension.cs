/*
 * Gives typed access to a PlayerComponent holding three jump-velocity floats, on each entity and
 * as a single-holder shortcut on Pool. Pool finds the holder through the GameMatcher.Player group.
 * SetPlayer creates that holder, ReplacePlayer updates it or creates one when none exists, and
 * RemovePlayer destroys the whole holder entity. All three floats are stored as passed, with no
 * check of how they relate to one another.
 */
namespace Entitas {
    public partial class Entity {
        public PlayerComponent player { get { return (PlayerComponent)GetComponent(GameComponentIds.Player); } }

        public bool hasPlayer { get { return HasComponent(GameComponentIds.Player); } }

        public Entity AddPlayer(float newMaxJumpVelocity, float newMinJumpVelocity, float newRemJumpVelocity) {
            var component = new PlayerComponent();
            component.maxJumpVelocity = newMaxJumpVelocity;
            component.minJumpVelocity = newMinJumpVelocity;
            component.remJumpVelocity = newRemJumpVelocity;
            return AddComponent(GameComponentIds.Player, component);
        }

        public Entity ReplacePlayer(float newMaxJumpVelocity, float newMinJumpVelocity, float newRemJumpVelocity) {
            var component = new PlayerComponent();
            component.maxJumpVelocity = newMaxJumpVelocity;
            component.minJumpVelocity = newMinJumpVelocity;
            component.remJumpVelocity = newRemJumpVelocity;
            return ReplaceComponent(GameComponentIds.Player, component);
        }

        public Entity RemovePlayer() {
            return RemoveComponent(GameComponentIds.Player);
        }
    }

    public partial class Pool {
        public Entity playerEntity { get { return GetGroup(GameMatcher.Player).GetSingleEntity(); } }

        /// <summary>
        /// This reads playerEntity with no null check, so it throws NullReferenceException when no
        /// entity holds the component; check hasPlayer first.
        /// </summary>
        public PlayerComponent player { get { return playerEntity.player; } }

        public bool hasPlayer { get { return playerEntity != null; } }

        public Entity SetPlayer(float newMaxJumpVelocity, float newMinJumpVelocity, float newRemJumpVelocity) {
            // Rejects a second holder with InvalidOperationException so the single-entity lookup
            // keeps finding exactly one.
            if(hasPlayer) {
                throw new System.InvalidOperationException("Could not set Player: the pool already has an entity with PlayerComponent. Use pool.ReplacePlayer() instead.");
            }
            var entity = CreateEntity();
            entity.AddPlayer(newMaxJumpVelocity, newMinJumpVelocity, newRemJumpVelocity);
            return entity;
        }

        public Entity ReplacePlayer(float newMaxJumpVelocity, float newMinJumpVelocity, float newRemJumpVelocity) {
            // One lookup is reused for both branches: if it is null, SetPlayer creates the holder;
            // otherwise the existing holder gets a new component. Either way the holder entity is
            // returned.
            var entity = playerEntity;
            if(entity == null) {
                entity = SetPlayer(newMaxJumpVelocity, newMinJumpVelocity, newRemJumpVelocity);
            } else {
                entity.ReplacePlayer(newMaxJumpVelocity, newMinJumpVelocity, newRemJumpVelocity);
            }

            return entity;
        }

        /// <summary>
        /// Destroys the holder entity itself rather than only removing its PlayerComponent.
        /// </summary>
        public void RemovePlayer() {
            DestroyEntity(playerEntity);
        }
    }
}
