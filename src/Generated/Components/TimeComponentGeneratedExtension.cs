/*
 * Holds a float delta in a TimeComponent and offers it as a pool-wide singleton. SetTime refuses a
 * second time entity. ReplaceTime creates the entity on first use and updates it afterwards, so a
 * caller that runs repeatedly can call ReplaceTime alone.
 */
namespace Entitas {
    public partial class Entity {
        public TimeComponent time { get { return (TimeComponent)GetComponent(GameComponentIds.Time); } }

        public bool hasTime { get { return HasComponent(GameComponentIds.Time); } }

        public Entity AddTime(float newDelta) {
            var component = new TimeComponent();
            component.delta = newDelta;
            return AddComponent(GameComponentIds.Time, component);
        }

        public Entity ReplaceTime(float newDelta) {
            var component = new TimeComponent();
            component.delta = newDelta;
            return ReplaceComponent(GameComponentIds.Time, component);
        }

        public Entity RemoveTime() {
            return RemoveComponent(GameComponentIds.Time);
        }
    }

    public partial class Pool {
        public Entity timeEntity { get { return GetGroup(GameMatcher.Time).GetSingleEntity(); } }

        public TimeComponent time { get { return timeEntity.time; } }

        public bool hasTime { get { return timeEntity != null; } }

        public Entity SetTime(float newDelta) {
            if(hasTime) {
                throw new System.InvalidOperationException("Could not set Time: the pool already has an entity with TimeComponent. Use pool.ReplaceTime() instead.");
            }
            var entity = CreateEntity();
            entity.AddTime(newDelta);
            return entity;
        }

        /// <summary>
        /// Example: the first call finds no entity and goes through SetTime. A second call finds
        /// that entity and replaces its component, so both calls return the same entity.
        /// </summary>
        public Entity ReplaceTime(float newDelta) {
            var entity = timeEntity;
            if(entity == null) {
                entity = SetTime(newDelta);
            } else {
                entity.ReplaceTime(newDelta);
            }

            return entity;
        }

        public void RemoveTime() {
            // Destroys the entity itself, so any other component on it is lost as well.
            DestroyEntity(timeEntity);
        }
    }
}
