// Replacement for the Entitas ECS library: the entity, a slot per component index. The generated
// code (src/Generated) adds the typed members to this partial class.
using System;
using System.Collections.Generic;

namespace Entitas {
    public interface IComponent {
    }

    public partial class Entity {
        public delegate void EntityChanged(Entity entity, int index, IComponent component);
        public delegate void ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent);

        public event EntityChanged OnComponentAdded;
        public event EntityChanged OnComponentRemoved;
        public event ComponentReplaced OnComponentReplaced;

        internal int _creationIndex;
        readonly IComponent[] _components;
        readonly string[] _componentNames;

        public Entity(int totalComponents, int creationIndex = 0, string[] componentNames = null) {
            _components = new IComponent[totalComponents];
            _creationIndex = creationIndex;
            _componentNames = componentNames;
        }

        public Entity AddComponent(int index, IComponent component) {
            if (HasComponent(index)) {
                throw new InvalidOperationException("Cannot add component " + NameOf(index) + " to " + this + ": it has one already.");
            }
            _components[index] = component;
            if (OnComponentAdded != null) {
                OnComponentAdded(this, index, component);
            }
            return this;
        }

        public Entity RemoveComponent(int index) {
            if (!HasComponent(index)) {
                throw new InvalidOperationException("Cannot remove component " + NameOf(index) + " from " + this + ": it has none.");
            }
            var previous = _components[index];
            _components[index] = null;
            if (OnComponentRemoved != null) {
                OnComponentRemoved(this, index, previous);
            }
            return this;
        }

        /// <summary>
        /// Adds the component when the entity has none at that index, else swaps it in and raises
        /// OnComponentReplaced.
        /// </summary>
        public Entity ReplaceComponent(int index, IComponent component) {
            if (!HasComponent(index)) {
                return AddComponent(index, component);
            }
            var previous = _components[index];
            _components[index] = component;
            if (OnComponentReplaced != null) {
                OnComponentReplaced(this, index, previous, component);
            }
            return this;
        }

        /// <summary>
        /// Null when the entity has no component at that index.
        /// </summary>
        public IComponent GetComponent(int index) {
            return _components[index];
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] == null) {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] != null) {
                    return true;
                }
            }
            return false;
        }

        public int[] GetComponentIndices() {
            var indices = new List<int>();
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    indices.Add(i);
                }
            }
            return indices.ToArray();
        }

        /// <summary>
        /// Removes every component (raising OnComponentRemoved for each) and drops the listeners.
        /// Called by Pool.DestroyEntity.
        /// </summary>
        internal void Destroy() {
            foreach (var index in GetComponentIndices()) {
                RemoveComponent(index);
            }
            OnComponentAdded = null;
            OnComponentRemoved = null;
            OnComponentReplaced = null;
        }

        /// <summary>
        /// The creation index never changes, so sets of entities iterate in a repeatable order.
        /// </summary>
        public override int GetHashCode() {
            return _creationIndex;
        }

        string NameOf(int index) {
            return _componentNames != null && index < _componentNames.Length ? _componentNames[index] : index.ToString();
        }

        /// <summary>
        /// E.g. "Entity_12(Position, View)".
        /// </summary>
        public override string ToString() {
            var names = new List<string>();
            foreach (var index in GetComponentIndices()) {
                names.Add(NameOf(index));
            }
            return "Entity_" + _creationIndex + "(" + string.Join(", ", names) + ")";
        }
    }
}
