/*
 * Gives Entity typed access to a LifetimeComponent with two floats, initial and remaining. It
 * offers a getter, a presence check, and Add, Replace and Remove methods; Add and Replace store
 * both values exactly as passed.
 */
namespace Entitas {
    public partial class Entity {
        public LifetimeComponent lifetime { get { return (LifetimeComponent)GetComponent(GameComponentIds.Lifetime); } }

        public bool hasLifetime { get { return HasComponent(GameComponentIds.Lifetime); } }

        /// <summary>
        /// No relation between the two values is enforced. For example, AddLifetime(2f, 2f) stores
        /// initial 2 and remaining 2 as given.
        /// </summary>
        public Entity AddLifetime(float newInitial, float newRemaining) {
            var component = new LifetimeComponent();
            component.initial = newInitial;
            component.remaining = newRemaining;
            return AddComponent(GameComponentIds.Lifetime, component);
        }

        public Entity ReplaceLifetime(float newInitial, float newRemaining) {
            var component = new LifetimeComponent();
            component.initial = newInitial;
            component.remaining = newRemaining;
            return ReplaceComponent(GameComponentIds.Lifetime, component);
        }

        public Entity RemoveLifetime() {
            return RemoveComponent(GameComponentIds.Lifetime);
        }
    }
}
