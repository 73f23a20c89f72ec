/*
 * Gives Entity typed access to a SceneryComponent holding one SceneryType value, type. It offers a
 * presence check and Add, Replace and Remove methods that each store a new component.
 */
namespace Entitas {
    public partial class Entity {
        public SceneryComponent scenery { get { return (SceneryComponent)GetComponent(GameComponentIds.Scenery); } }

        public bool hasScenery { get { return HasComponent(GameComponentIds.Scenery); } }

        public Entity AddScenery(SceneryType newType) {
            var component = new SceneryComponent();
            component.type = newType;
            return AddComponent(GameComponentIds.Scenery, component);
        }

        /// <summary>
        /// Replace builds a new component, so earlier references keep the old type.
        /// </summary>
        public Entity ReplaceScenery(SceneryType newType) {
            var component = new SceneryComponent();
            component.type = newType;
            return ReplaceComponent(GameComponentIds.Scenery, component);
        }

        public Entity RemoveScenery() {
            return RemoveComponent(GameComponentIds.Scenery);
        }
    }
}
