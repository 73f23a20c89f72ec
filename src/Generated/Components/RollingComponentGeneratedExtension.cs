/*
 * Exposes a Rolling tag on Entity through a bool and a chainable setter that share one static
 * component. It also exposes the tag on Pool as a bool that is true when some entity carries it.
 */
namespace Entitas {
    public partial class Entity {
        static readonly RollingComponent rollingComponent = new RollingComponent();

        public bool isRolling {
            get { return HasComponent(GameComponentIds.Rolling); }
            set {
                if(value != isRolling) {
                    if(value) {
                        AddComponent(GameComponentIds.Rolling, rollingComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Rolling);
                    }
                }
            }
        }

        public Entity IsRolling(bool value) {
            isRolling = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity rollingEntity { get { return GetGroup(GameMatcher.Rolling).GetSingleEntity(); } }

        public bool isRolling {
            get { return rollingEntity != null; }
            set {
                var entity = rollingEntity;
                // Acts only on a change. Turning it on when no entity is tagged creates a new
                // entity just to carry the tag. Turning it off destroys that tagged entity as a
                // whole.
                if(value != (entity != null)) {
                    if(value) {
                        CreateEntity().isRolling = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
