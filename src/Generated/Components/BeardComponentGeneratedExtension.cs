/*
 * Entity accessors for BeardComponent, plus pool accessors that treat it as held by one entity,
 * which the pool finds through its Beard group and can set, replace or remove. Events follows the
 * Beard group to publish the value.
 */
namespace Entitas {
    public partial class Entity {
        public BeardComponent beard { get { return (BeardComponent)GetComponent(GameComponentIds.Beard); } }

        public bool hasBeard { get { return HasComponent(GameComponentIds.Beard); } }

        public Entity AddBeard(int newValue) {
            var component = new BeardComponent();
            component.value = newValue;
            return AddComponent(GameComponentIds.Beard, component);
        }

        public Entity ReplaceBeard(int newValue) {
            var component = new BeardComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Beard, component);
        }

        public Entity RemoveBeard() {
            return RemoveComponent(GameComponentIds.Beard);
        }
    }

    public partial class Pool {
        public Entity beardEntity { get { return GetGroup(GameMatcher.Beard).GetSingleEntity(); } }

        /// <summary>
        /// With no beard entity this dereferences null and throws a NullReferenceException, so
        /// check hasBeard first.
        /// </summary>
        public BeardComponent beard { get { return beardEntity.beard; } }

        public bool hasBeard { get { return beardEntity != null; } }

        public Entity SetBeard(int newValue) {
            if(hasBeard) {
                throw new System.InvalidOperationException("Could not set Beard: the pool already has an entity with BeardComponent. Use pool.ReplaceBeard() instead.");
            }
            var entity = CreateEntity();
            entity.AddBeard(newValue);
            return entity;
        }

        /// <summary>
        /// Works whether or not a beard exists: with none it sets one, otherwise it replaces the
        /// value on the existing entity.
        /// </summary>
        public Entity ReplaceBeard(int newValue) {
            var entity = beardEntity;
            if(entity == null) {
                entity = SetBeard(newValue);
            } else {
                entity.ReplaceBeard(newValue);
            }

            return entity;
        }

        public void RemoveBeard() {
            // Destroys the whole entity, including any other components it holds.
            DestroyEntity(beardEntity);
        }
    }
}
