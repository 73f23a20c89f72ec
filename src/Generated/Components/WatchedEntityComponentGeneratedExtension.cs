/*
 * Lets one entity hold a reference to another entity in a WatchedEntityComponent, with add,
 * replace, read and remove under GameComponentIds.WatchedEntity.
 */
namespace Entitas {
    public partial class Entity {
        public WatchedEntityComponent watchedEntity { get { return (WatchedEntityComponent)GetComponent(GameComponentIds.WatchedEntity); } }

        public bool hasWatchedEntity { get { return HasComponent(GameComponentIds.WatchedEntity); } }

        public Entity AddWatchedEntity(Entitas.Entity newValue) {
            var component = new WatchedEntityComponent();
            // Stores the reference as given, with no check for null or for an entity that points
            // at itself.
            component.value = newValue;
            return AddComponent(GameComponentIds.WatchedEntity, component);
        }

        public Entity ReplaceWatchedEntity(Entitas.Entity newValue) {
            var component = new WatchedEntityComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.WatchedEntity, component);
        }

        public Entity RemoveWatchedEntity() {
            return RemoveComponent(GameComponentIds.WatchedEntity);
        }
    }
}
