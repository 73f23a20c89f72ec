/*
 * Gives entities a float speed component and gives the pool one shared speed entity. The entity
 * methods build a fresh component on each call and hand it to the entity under
 * GameComponentIds.Speed. The pool methods find the single entity matching Speed and work through
 * those entity methods, so the pool stores nothing of its own.
 */
namespace Entitas {
    public partial class Entity {
        public SpeedComponent speed { get { return (SpeedComponent)GetComponent(GameComponentIds.Speed); } }

        public bool hasSpeed { get { return HasComponent(GameComponentIds.Speed); } }

        public Entity AddSpeed(float newValue) {
            var component = new SpeedComponent();
            component.value = newValue;
            return AddComponent(GameComponentIds.Speed, component);
        }

        public Entity ReplaceSpeed(float newValue) {
            var component = new SpeedComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Speed, component);
        }

        public Entity RemoveSpeed() {
            return RemoveComponent(GameComponentIds.Speed);
        }
    }

    public partial class Pool {
        /// <summary>
        /// Null when no entity has the component; Entitas GetSingleEntity throws if more than one
        /// entity matches.
        /// </summary>
        public Entity speedEntity { get { return GetGroup(GameMatcher.Speed).GetSingleEntity(); } }

        /// <summary>
        /// Throws NullReferenceException when no speed entity exists, so check hasSpeed first.
        /// </summary>
        public SpeedComponent speed { get { return speedEntity.speed; } }

        public bool hasSpeed { get { return speedEntity != null; } }

        public Entity SetSpeed(float newValue) {
            if(hasSpeed) {
                throw new System.InvalidOperationException("Could not set Speed: the pool already has an entity with SpeedComponent. Use pool.ReplaceSpeed() instead.");
            }
            var entity = CreateEntity();
            entity.AddSpeed(newValue);
            return entity;
        }

        public Entity ReplaceSpeed(float newValue) {
            var entity = speedEntity;
            if(entity == null) {
                entity = SetSpeed(newValue);
            } else {
                entity.ReplaceSpeed(newValue);
            }

            return entity;
        }

        public void RemoveSpeed() {
            DestroyEntity(speedEntity);
        }
    }
}
