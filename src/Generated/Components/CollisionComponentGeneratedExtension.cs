/*
 * Reads, tests, adds, replaces and removes CollisionComponent on an entity: a primaryTag and two
 * entity references, secondary and containingStanza, always written together as one new component.
 */
namespace Entitas {
    public partial class Entity {
        public CollisionComponent collision { get { return (CollisionComponent)GetComponent(GameComponentIds.Collision); } }

        public bool hasCollision { get { return HasComponent(GameComponentIds.Collision); } }

        public Entity AddCollision(LorveRo.Meta.Tag newPrimaryTag, Entitas.Entity newSecondary, Entitas.Entity newContainingStanza) {
            var component = new CollisionComponent();
            component.primaryTag = newPrimaryTag;
            // Only references to the secondary and containingStanza entities are stored, so those
            // entities are shared, not copied.
            component.secondary = newSecondary;
            component.containingStanza = newContainingStanza;
            return AddComponent(GameComponentIds.Collision, component);
        }

        /// <summary>
        /// Replace takes all three values, so a caller changing one must pass the other two again.
        /// </summary>
        public Entity ReplaceCollision(LorveRo.Meta.Tag newPrimaryTag, Entitas.Entity newSecondary, Entitas.Entity newContainingStanza) {
            var component = new CollisionComponent();
            component.primaryTag = newPrimaryTag;
            component.secondary = newSecondary;
            component.containingStanza = newContainingStanza;
            return ReplaceComponent(GameComponentIds.Collision, component);
        }

        public Entity RemoveCollision() {
            return RemoveComponent(GameComponentIds.Collision);
        }
    }
}
