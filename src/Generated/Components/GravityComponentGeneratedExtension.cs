/*
 * Exposes a Gravity tag on Entity: isGravity reads or toggles it, and IsGravity sets it and
 * returns the entity for chaining. All tagged entities share the static gravityComponent instance.
 */
namespace Entitas {
    public partial class Entity {
        static readonly GravityComponent gravityComponent = new GravityComponent();

        public bool isGravity {
            get { return HasComponent(GameComponentIds.Gravity); }
            set {
                if(value != isGravity) {
                    if(value) {
                        AddComponent(GameComponentIds.Gravity, gravityComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Gravity);
                    }
                }
            }
        }

        public Entity IsGravity(bool value) {
            isGravity = value;
            return this;
        }
    }
}
