/*
 * Gives Entity typed access to a RotationComponent holding one float, angle. It offers a presence
 * check and Add, Replace and Remove methods that each store a newly built component.
 */
namespace Entitas {
    public partial class Entity {
        public RotationComponent rotation { get { return (RotationComponent)GetComponent(GameComponentIds.Rotation); } }

        public bool hasRotation { get { return HasComponent(GameComponentIds.Rotation); } }

        public Entity AddRotation(float newAngle) {
            var component = new RotationComponent();
            component.angle = newAngle;
            return AddComponent(GameComponentIds.Rotation, component);
        }

        /// <summary>
        /// The angle is stored as passed; no wrapping or range check is applied.
        /// </summary>
        public Entity ReplaceRotation(float newAngle) {
            var component = new RotationComponent();
            component.angle = newAngle;
            return ReplaceComponent(GameComponentIds.Rotation, component);
        }

        public Entity RemoveRotation() {
            return RemoveComponent(GameComponentIds.Rotation);
        }
    }
}
