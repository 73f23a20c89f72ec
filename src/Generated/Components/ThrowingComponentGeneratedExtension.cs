/*
 * Exposes a throwing flag as a bool on entities and on the pool; whether the component is present
 * is the flag's value.
 */
namespace Entitas {
    public partial class Entity {
        /// <summary>
        /// This one instance is attached to every entity that sets the flag.
        /// </summary>
        static readonly ThrowingComponent throwingComponent = new ThrowingComponent();

        public bool isThrowing {
            get { return HasComponent(GameComponentIds.Throwing); }
            set {
                // Acts only on a change, so setting true twice never adds twice and setting false
                // on a clear entity removes nothing.
                if(value != isThrowing) {
                    if(value) {
                        AddComponent(GameComponentIds.Throwing, throwingComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Throwing);
                    }
                }
            }
        }

        public Entity IsThrowing(bool value) {
            isThrowing = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity throwingEntity { get { return GetGroup(GameMatcher.Throwing).GetSingleEntity(); } }

        public bool isThrowing {
            get { return throwingEntity != null; }
            set {
                var entity = throwingEntity;
                if(value != (entity != null)) {
                    if(value) {
                        // True creates a new entity; false destroys the flagged entity together
                        // with its other components.
                        CreateEntity().isThrowing = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
