// Replacement for the Entitas ECS library: the system interfaces, the reactive wrapper and the
// ordered system lists (Systems, Feature).
using System.Collections.Generic;

namespace Entitas {
    public interface ISystem {
    }

    public interface ISetPool {
        void SetPool(Pool pool);
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    /// <summary>
    /// Runs, through a ReactiveSystem, with the entities that its trigger collected since the last
    /// frame.
    /// </summary>
    public interface IReactiveSystem : ISystem {
        TriggerOnEvent trigger { get; }
        void Execute(List<Entity> entities);
    }

    /// <summary>
    /// Collected entities that no longer match ensureComponents when the system runs are left out.
    /// </summary>
    public interface IEnsureComponents {
        IMatcher ensureComponents { get; }
    }

    public struct TriggerOnEvent {
        public readonly IMatcher trigger;

        public TriggerOnEvent(IMatcher trigger) {
            this.trigger = trigger;
        }
    }

    public static class TriggerOnEventMatcherExtension {
        public static TriggerOnEvent OnEntityAdded(this IMatcher matcher) {
            return new TriggerOnEvent(matcher);
        }
    }

    /// <summary>
    /// Collects the entities of the trigger's group as they enter it (a replaced component counts
    /// as entering again) and hands them to the reactive system on Execute, once each, only when
    /// there are any.
    /// </summary>
    public class ReactiveSystem : IExecuteSystem {
        public readonly IReactiveSystem subsystem;
        readonly Group _group;
        readonly IMatcher _ensureComponents;
        readonly HashSet<Entity> _collected = new HashSet<Entity>();

        public ReactiveSystem(Pool pool, IReactiveSystem subsystem) {
            this.subsystem = subsystem;
            _group = pool.GetGroup(subsystem.trigger.trigger);
            var ensure = subsystem as IEnsureComponents;
            if (ensure != null) {
                _ensureComponents = ensure.ensureComponents;
            }
            Activate();
        }

        public void Activate() {
            _group.OnEntityAdded += Collect;
        }

        /// <summary>
        /// Stops collecting and forgets what was collected.
        /// </summary>
        public void Deactivate() {
            _group.OnEntityAdded -= Collect;
            _collected.Clear();
        }

        void Collect(Group group, Entity entity, int index, IComponent component) {
            _collected.Add(entity);
        }

        /// <summary>
        /// The collection is emptied before the system runs, so entities that the system itself
        /// triggers again are kept for the next frame.
        /// </summary>
        public void Execute() {
            if (_collected.Count == 0) {
                return;
            }
            var entities = new List<Entity>();
            foreach (var entity in _collected) {
                if (_ensureComponents == null || _ensureComponents.Matches(entity)) {
                    entities.Add(entity);
                }
            }
            _collected.Clear();
            if (entities.Count > 0) {
                subsystem.Execute(entities);
            }
        }
    }

    /// <summary>
    /// Systems in the order added. A reactive system's own Initialize runs too.
    /// </summary>
    public class Systems : IInitializeSystem, IExecuteSystem {
        readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();

        public Systems Add(ISystem system) {
            var reactive = system as ReactiveSystem;
            var initialize = (reactive != null ? reactive.subsystem : system) as IInitializeSystem;
            if (initialize != null) {
                _initializeSystems.Add(initialize);
            }
            var execute = system as IExecuteSystem;
            if (execute != null) {
                _executeSystems.Add(execute);
            }
            return this;
        }

        public void Initialize() {
            foreach (var system in _initializeSystems) {
                system.Initialize();
            }
        }

        public void Execute() {
            foreach (var system in _executeSystems) {
                system.Execute();
            }
        }

        /// <summary>
        /// Detaches every reactive system (also inside nested Systems) from its group, e.g. when the
        /// pool outlives these systems.
        /// </summary>
        public void DeactivateReactiveSystems() {
            foreach (var system in _executeSystems) {
                var reactive = system as ReactiveSystem;
                if (reactive != null) {
                    reactive.Deactivate();
                }
                var nested = system as Systems;
                if (nested != null) {
                    nested.DeactivateReactiveSystems();
                }
            }
        }
    }

    public class Feature : Systems {
        public Feature(string name) {
        }
    }
}
