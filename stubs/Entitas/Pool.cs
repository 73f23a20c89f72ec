// Replacement for the Entitas ECS library: the pool that owns the entities and keeps the groups up
// to date. The generated code (src/Generated) adds the single-entity members to this partial class.
using System.Collections.Generic;

namespace Entitas {
    public partial class Pool {
        readonly int _totalComponents;
        readonly string[] _componentNames;
        int _creationIndex;
        readonly HashSet<Entity> _entities = new HashSet<Entity>();
        Entity[] _entitiesCache;
        readonly Dictionary<IMatcher, Group> _groups = new Dictionary<IMatcher, Group>();
        readonly List<Group>[] _groupsForIndex;

        public Pool(int totalComponents, int startCreationIndex = 0, string[] componentNames = null) {
            _totalComponents = totalComponents;
            _creationIndex = startCreationIndex;
            _componentNames = componentNames;
            _groupsForIndex = new List<Group>[totalComponents];
        }

        public Entity CreateEntity() {
            var entity = new Entity(_totalComponents, _creationIndex++, _componentNames);
            entity.OnComponentAdded += UpdateGroups;
            entity.OnComponentRemoved += UpdateGroups;
            entity.OnComponentReplaced += UpdateGroupsReplaced;
            _entities.Add(entity);
            _entitiesCache = null;
            return entity;
        }

        /// <summary>
        /// Removes the entity's components, so it leaves every group, then forgets it. Destroying an
        /// entity twice does nothing the second time.
        /// </summary>
        public void DestroyEntity(Entity entity) {
            if (!_entities.Remove(entity)) {
                return;
            }
            _entitiesCache = null;
            entity.Destroy();
        }

        public void DestroyAllEntities() {
            foreach (var entity in GetEntities()) {
                DestroyEntity(entity);
            }
        }

        /// <summary>
        /// A snapshot of all entities, safe to iterate while entities are created or destroyed.
        /// </summary>
        public Entity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>
        /// One group per distinct matcher, filled with the entities that match already.
        /// </summary>
        public Group GetGroup(IMatcher matcher) {
            Group group;
            if (!_groups.TryGetValue(matcher, out group)) {
                group = new Group(matcher);
                foreach (var entity in GetEntities()) {
                    group.HandleEntity(entity, -1, null);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    if (_groupsForIndex[index] == null) {
                        _groupsForIndex[index] = new List<Group>();
                    }
                    _groupsForIndex[index].Add(group);
                }
            }
            return group;
        }

        /// <summary>
        /// Creates the system, gives it this pool if it is an ISetPool, and wraps a reactive system
        /// in a ReactiveSystem that collects its trigger's entities.
        /// </summary>
        public ISystem CreateSystem<T>() where T : ISystem, new() {
            ISystem system = new T();
            var setPool = system as ISetPool;
            if (setPool != null) {
                setPool.SetPool(this);
            }
            var reactive = system as IReactiveSystem;
            return reactive != null ? new ReactiveSystem(this, reactive) : system;
        }

        void UpdateGroups(Entity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups != null) {
                for (int i = 0; i < groups.Count; i++) {
                    groups[i].HandleEntity(entity, index, component);
                }
            }
        }

        void UpdateGroupsReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups != null) {
                for (int i = 0; i < groups.Count; i++) {
                    groups[i].UpdateEntity(entity, index, newComponent);
                }
            }
        }
    }
}
