/*
 * Gives Entity typed access to a FloorComponent holding one float, y. It offers a presence check
 * and Add, Replace and Remove methods, each of which stores a newly built component.
 */
namespace Entitas {
    public partial class Entity {
        public FloorComponent floor { get { return (FloorComponent)GetComponent(GameComponentIds.Floor); } }

        public bool hasFloor { get { return HasComponent(GameComponentIds.Floor); } }

        public Entity AddFloor(float newY) {
            var component = new FloorComponent();
            component.y = newY;
            return AddComponent(GameComponentIds.Floor, component);
        }

        /// <summary>
        /// A new component is built on each call, so references to the old one keep the previous y.
        /// </summary>
        public Entity ReplaceFloor(float newY) {
            var component = new FloorComponent();
            component.y = newY;
            return ReplaceComponent(GameComponentIds.Floor, component);
        }

        public Entity RemoveFloor() {
            return RemoveComponent(GameComponentIds.Floor);
        }
    }
}
