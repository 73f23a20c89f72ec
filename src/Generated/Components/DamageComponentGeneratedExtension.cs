/*
 * Reads, tests, adds, replaces and removes DamageComponent, which holds an ObstacleType source, on
 * an entity.
 */
namespace Entitas {
    public partial class Entity {
        public DamageComponent damage { get { return (DamageComponent)GetComponent(GameComponentIds.Damage); } }

        public bool hasDamage { get { return HasComponent(GameComponentIds.Damage); } }

        public Entity AddDamage(ObstacleType newSource) {
            var component = new DamageComponent();
            component.source = newSource;
            return AddComponent(GameComponentIds.Damage, component);
        }

        /// <summary>
        /// Builds a fresh component each time, so replacing the source never alters a component
        /// already read.
        /// </summary>
        public Entity ReplaceDamage(ObstacleType newSource) {
            var component = new DamageComponent();
            component.source = newSource;
            return ReplaceComponent(GameComponentIds.Damage, component);
        }

        public Entity RemoveDamage() {
            return RemoveComponent(GameComponentIds.Damage);
        }
    }
}
