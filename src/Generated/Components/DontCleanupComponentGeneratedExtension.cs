/*
 * Exposes a DontCleanup tag on Entity as a bool that adds or removes one shared static component
 * instance, plus a setter that returns the entity for chaining.
 */
namespace Entitas {
    public partial class Entity {
        static readonly DontCleanupComponent dontCleanupComponent = new DontCleanupComponent();

        public bool isDontCleanup {
            get { return HasComponent(GameComponentIds.DontCleanup); }
            set {
                // Compares against the current tag first, so repeated sets with the same value do
                // nothing.
                if(value != isDontCleanup) {
                    if(value) {
                        AddComponent(GameComponentIds.DontCleanup, dontCleanupComponent);
                    } else {
                        RemoveComponent(GameComponentIds.DontCleanup);
                    }
                }
            }
        }

        public Entity IsDontCleanup(bool value) {
            isDontCleanup = value;
            return this;
        }
    }
}
