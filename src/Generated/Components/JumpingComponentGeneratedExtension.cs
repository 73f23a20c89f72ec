/*
 * Gives Entity typed access to a JumpingComponent with one bool, on. It also adds Pool shortcuts
 * that treat the component as held by at most one entity. Pool finds that holder through the
 * GameMatcher.Jumping group. SetJumping creates a new entity for it, ReplaceJumping updates or
 * creates it, and RemoveJumping destroys the whole holder entity.
 */
namespace Entitas {
    public partial class Entity {
        public JumpingComponent jumping { get { return (JumpingComponent)GetComponent(GameComponentIds.Jumping); } }

        public bool hasJumping { get { return HasComponent(GameComponentIds.Jumping); } }

        public Entity AddJumping(bool newOn) {
            var component = new JumpingComponent();
            component.on = newOn;
            return AddComponent(GameComponentIds.Jumping, component);
        }

        public Entity ReplaceJumping(bool newOn) {
            var component = new JumpingComponent();
            component.on = newOn;
            return ReplaceComponent(GameComponentIds.Jumping, component);
        }

        public Entity RemoveJumping() {
            return RemoveComponent(GameComponentIds.Jumping);
        }
    }

    public partial class Pool {
        public Entity jumpingEntity { get { return GetGroup(GameMatcher.Jumping).GetSingleEntity(); } }

        public JumpingComponent jumping { get { return jumpingEntity.jumping; } }

        /// <summary>
        /// Presence comes from the holder lookup, not from the on field. A holder whose on is false
        /// still makes this true.
        /// </summary>
        public bool hasJumping { get { return jumpingEntity != null; } }

        public Entity SetJumping(bool newOn) {
            if(hasJumping) {
                // Refuses a second holder so the single-entity lookup stays valid; use
                // ReplaceJumping to change the value.
                throw new System.InvalidOperationException("Could not set Jumping: the pool already has an entity with JumpingComponent. Use pool.ReplaceJumping() instead.");
            }
            var entity = CreateEntity();
            entity.AddJumping(newOn);
            return entity;
        }

        public Entity ReplaceJumping(bool newOn) {
            var entity = jumpingEntity;
            // Without a holder, this delegates to SetJumping, whose guard then passes; otherwise
            // it updates the existing holder. Either way it returns the holder.
            if(entity == null) {
                entity = SetJumping(newOn);
            } else {
                entity.ReplaceJumping(newOn);
            }

            return entity;
        }

        public void RemoveJumping() {
            DestroyEntity(jumpingEntity);
        }
    }
}
