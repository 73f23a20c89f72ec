/*
 * Gives Entity typed access to a HurtComponent holding one float, duration. It offers a casting
 * getter, a presence check, and Add, Replace and Remove methods that store newly built components.
 */
namespace Entitas {
    public partial class Entity {
        public HurtComponent hurt { get { return (HurtComponent)GetComponent(GameComponentIds.Hurt); } }

        public bool hasHurt { get { return HasComponent(GameComponentIds.Hurt); } }

        public Entity AddHurt(float newDuration) {
            var component = new HurtComponent();
            component.duration = newDuration;
            return AddComponent(GameComponentIds.Hurt, component);
        }

        /// <summary>
        /// The duration is stored as passed, with no check, so zero or negative values are kept
        /// unchanged.
        /// </summary>
        public Entity ReplaceHurt(float newDuration) {
            var component = new HurtComponent();
            component.duration = newDuration;
            return ReplaceComponent(GameComponentIds.Hurt, component);
        }

        public Entity RemoveHurt() {
            return RemoveComponent(GameComponentIds.Hurt);
        }
    }
}
