/*
 * Turns the empty Dead marker into a bool on entities and on the pool. The pool's version fits
 * DeadComponent's SingleEntity tag and reads the one entity in the Dead group.
 */
namespace Entitas {
    public partial class Entity {
        static readonly DeadComponent deadComponent = new DeadComponent();

        public bool isDead {
            get { return HasComponent(GameComponentIds.Dead); }
            set {
                // Only a change does anything, so assigning the same value again adds or removes
                // nothing.
                if(value != isDead) {
                    if(value) {
                        AddComponent(GameComponentIds.Dead, deadComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Dead);
                    }
                }
            }
        }

        public Entity IsDead(bool value) {
            isDead = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity deadEntity { get { return GetGroup(GameMatcher.Dead).GetSingleEntity(); } }

        public bool isDead {
            get { return deadEntity != null; }
            set {
                var entity = deadEntity;
                if(value != (entity != null)) {
                    if(value) {
                        // Setting the pool flag creates a bare entity just for it, and clearing it
                        // destroys that entity.
                        CreateEntity().isDead = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
