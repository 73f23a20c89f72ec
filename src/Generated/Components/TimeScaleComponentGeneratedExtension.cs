/*
 * Stores one float time-scale value, reachable from an entity and from the pool as a singleton.
 * The pool wrappers search the group matching TimeScale on every access instead of caching the
 * entity. They build on the entity Add and Replace methods.
 */
namespace Entitas {
    public partial class Entity {
        public TimeScaleComponent timeScale { get { return (TimeScaleComponent)GetComponent(GameComponentIds.TimeScale); } }

        public bool hasTimeScale { get { return HasComponent(GameComponentIds.TimeScale); } }

        public Entity AddTimeScale(float newValue) {
            var component = new TimeScaleComponent();
            component.value = newValue;
            return AddComponent(GameComponentIds.TimeScale, component);
        }

        public Entity ReplaceTimeScale(float newValue) {
            var component = new TimeScaleComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.TimeScale, component);
        }

        public Entity RemoveTimeScale() {
            return RemoveComponent(GameComponentIds.TimeScale);
        }
    }

    public partial class Pool {
        public Entity timeScaleEntity { get { return GetGroup(GameMatcher.TimeScale).GetSingleEntity(); } }

        /// <summary>
        /// With no time-scale entity this dereferences null and throws, so test hasTimeScale before
        /// reading.
        /// </summary>
        public TimeScaleComponent timeScale { get { return timeScaleEntity.timeScale; } }

        public bool hasTimeScale { get { return timeScaleEntity != null; } }

        /// <summary>
        /// Throws InvalidOperationException when an entity already holds the component. This keeps
        /// the group to a single entity that GetSingleEntity can return.
        /// </summary>
        public Entity SetTimeScale(float newValue) {
            if(hasTimeScale) {
                throw new System.InvalidOperationException("Could not set TimeScale: the pool already has an entity with TimeScaleComponent. Use pool.ReplaceTimeScale() instead.");
            }
            var entity = CreateEntity();
            entity.AddTimeScale(newValue);
            return entity;
        }

        public Entity ReplaceTimeScale(float newValue) {
            var entity = timeScaleEntity;
            if(entity == null) {
                entity = SetTimeScale(newValue);
            } else {
                entity.ReplaceTimeScale(newValue);
            }

            return entity;
        }

        public void RemoveTimeScale() {
            // Removes the value by destroying the whole entity, not by calling RemoveTimeScale on
            // it.
            DestroyEntity(timeScaleEntity);
        }
    }
}
