/*
 * Gives Entity typed access to a PositionComponent with three floats, x, y and z. It offers a
 * presence check and Add, Replace and Remove methods that each build a new component.
 */
namespace Entitas {
    public partial class Entity {
        public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentIds.Position); } }

        public bool hasPosition { get { return HasComponent(GameComponentIds.Position); } }

        public Entity AddPosition(float newX, float newY, float newZ) {
            var component = new PositionComponent();
            component.x = newX;
            component.y = newY;
            component.z = newZ;
            return AddComponent(GameComponentIds.Position, component);
        }

        /// <summary>
        /// Because a new component is built, all three coordinates must be passed even to change
        /// one. For example, ReplacePosition(p.x, 5f, p.z) moves only y.
        /// </summary>
        public Entity ReplacePosition(float newX, float newY, float newZ) {
            var component = new PositionComponent();
            component.x = newX;
            component.y = newY;
            component.z = newZ;
            return ReplaceComponent(GameComponentIds.Position, component);
        }

        public Entity RemovePosition() {
            return RemoveComponent(GameComponentIds.Position);
        }
    }
}
