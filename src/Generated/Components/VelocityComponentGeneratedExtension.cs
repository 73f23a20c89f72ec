/*
 * Attaches two float velocity parts, x and y, to an entity through a VelocityComponent stored
 * under GameComponentIds.Velocity.
 */
namespace Entitas {
    public partial class Entity {
        public VelocityComponent velocity { get { return (VelocityComponent)GetComponent(GameComponentIds.Velocity); } }

        public bool hasVelocity { get { return HasComponent(GameComponentIds.Velocity); } }

        public Entity AddVelocity(float newX, float newY) {
            var component = new VelocityComponent();
            component.x = newX;
            component.y = newY;
            return AddComponent(GameComponentIds.Velocity, component);
        }

        /// <summary>
        /// Both parts must be passed even to change one; neither is read back from the stored
        /// component.
        /// </summary>
        public Entity ReplaceVelocity(float newX, float newY) {
            var component = new VelocityComponent();
            component.x = newX;
            component.y = newY;
            return ReplaceComponent(GameComponentIds.Velocity, component);
        }

        public Entity RemoveVelocity() {
            return RemoveComponent(GameComponentIds.Velocity);
        }
    }
}
