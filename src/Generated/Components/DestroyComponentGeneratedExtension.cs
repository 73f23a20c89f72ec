/*
 * Exposes a Destroy tag on Entity as the bool isDestroy and a chainable IsDestroy. The tag carries
 * no values, so one static component instance is added to every entity that sets it.
 */
namespace Entitas {
    public partial class Entity {
        static readonly DestroyComponent destroyComponent = new DestroyComponent();

        public bool isDestroy {
            get { return HasComponent(GameComponentIds.Destroy); }
            set {
                if(value != isDestroy) {
                    if(value) {
                        AddComponent(GameComponentIds.Destroy, destroyComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Destroy);
                    }
                }
            }
        }

        public Entity IsDestroy(bool value) {
            isDestroy = value;
            return this;
        }
    }
}
