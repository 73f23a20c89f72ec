// Replacement for the Entitas ECS library: a live set of the pool's entities that match a matcher.
using System;
using System.Collections.Generic;

namespace Entitas {
    public class Group {
        public delegate void GroupChanged(Group group, Entity entity, int index, IComponent component);

        public event GroupChanged OnEntityAdded;

        public readonly IMatcher matcher;
        readonly HashSet<Entity> _entities = new HashSet<Entity>();
        Entity[] _entitiesCache;

        public Group(IMatcher matcher) {
            this.matcher = matcher;
        }

        /// <summary>
        /// A snapshot: changing the group later does not change an array already handed out.
        /// </summary>
        public Entity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>
        /// Null when the group is empty; throws when it holds more than one entity.
        /// </summary>
        public Entity GetSingleEntity() {
            if (_entities.Count > 1) {
                throw new InvalidOperationException("Group " + matcher + " holds " + _entities.Count + " entities, expected a single one.");
            }
            return _entities.Count == 0 ? null : GetEntities()[0];
        }

        /// <summary>
        /// After a component was added or removed: takes the entity in or lets it go.
        /// </summary>
        internal void HandleEntity(Entity entity, int index, IComponent component) {
            if (matcher.Matches(entity)) {
                if (_entities.Add(entity)) {
                    _entitiesCache = null;
                    if (OnEntityAdded != null) {
                        OnEntityAdded(this, entity, index, component);
                    }
                }
            } else if (_entities.Remove(entity)) {
                _entitiesCache = null;
            }
        }

        /// <summary>
        /// After a component of a member was replaced: raised as added, so a replace counts as an
        /// add for the listeners.
        /// </summary>
        internal void UpdateEntity(Entity entity, int index, IComponent newComponent) {
            if (!_entities.Contains(entity)) {
                return;
            }
            if (OnEntityAdded != null) {
                OnEntityAdded(this, entity, index, newComponent);
            }
        }

        public override string ToString() {
            return "Group(" + matcher + ")";
        }
    }
}
