/*
 * Gives an entity a float remaining value in a TimerComponent, with typed read, presence check,
 * add, replace and remove under GameComponentIds.Timer.
 */
namespace Entitas {
    public partial class Entity {
        public TimerComponent timer { get { return (TimerComponent)GetComponent(GameComponentIds.Timer); } }

        public bool hasTimer { get { return HasComponent(GameComponentIds.Timer); } }

        public Entity AddTimer(float newRemaining) {
            var component = new TimerComponent();
            component.remaining = newRemaining;
            return AddComponent(GameComponentIds.Timer, component);
        }

        /// <summary>
        /// Assigns a new component instead of changing the stored one, so each update allocates a
        /// component.
        /// </summary>
        public Entity ReplaceTimer(float newRemaining) {
            var component = new TimerComponent();
            component.remaining = newRemaining;
            return ReplaceComponent(GameComponentIds.Timer, component);
        }

        public Entity RemoveTimer() {
            return RemoveComponent(GameComponentIds.Timer);
        }
    }
}
