/*
 * Reads, tests, adds, replaces and removes AngularVelocityComponent on an entity by its component
 * index, returning the entity so calls can be chained.
 */
namespace Entitas {
    public partial class Entity {
        public AngularVelocityComponent angularVelocity { get { return (AngularVelocityComponent)GetComponent(GameComponentIds.AngularVelocity); } }

        public bool hasAngularVelocity { get { return HasComponent(GameComponentIds.AngularVelocity); } }

        public Entity AddAngularVelocity(float newOmega) {
            var component = new AngularVelocityComponent();
            component.omega = newOmega;
            return AddComponent(GameComponentIds.AngularVelocity, component);
        }

        /// <summary>
        /// Swaps in a new component object rather than changing omega in place, so a reference to
        /// the old component keeps its old value.
        /// </summary>
        public Entity ReplaceAngularVelocity(float newOmega) {
            var component = new AngularVelocityComponent();
            component.omega = newOmega;
            return ReplaceComponent(GameComponentIds.AngularVelocity, component);
        }

        public Entity RemoveAngularVelocity() {
            return RemoveComponent(GameComponentIds.AngularVelocity);
        }
    }
}
