/*
 * Gives Entity typed access to a RunVelocityComponent holding one float, factor. It offers a
 * casting getter, a presence check, and Add, Replace and Remove methods that each store a new
 * component.
 */
namespace Entitas {
    public partial class Entity {
        public RunVelocityComponent runVelocity { get { return (RunVelocityComponent)GetComponent(GameComponentIds.RunVelocity); } }

        public bool hasRunVelocity { get { return HasComponent(GameComponentIds.RunVelocity); } }

        public Entity AddRunVelocity(float newFactor) {
            var component = new RunVelocityComponent();
            component.factor = newFactor;
            return AddComponent(GameComponentIds.RunVelocity, component);
        }

        /// <summary>
        /// The factor is stored unchanged; zero or negative values are not rejected here.
        /// </summary>
        public Entity ReplaceRunVelocity(float newFactor) {
            var component = new RunVelocityComponent();
            component.factor = newFactor;
            return ReplaceComponent(GameComponentIds.RunVelocity, component);
        }

        public Entity RemoveRunVelocity() {
            return RemoveComponent(GameComponentIds.RunVelocity);
        }
    }
}
