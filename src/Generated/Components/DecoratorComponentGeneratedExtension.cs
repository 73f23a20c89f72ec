/*
 * Gives Entity typed access to the DecoratorComponent stored under GameComponentIds.Decorator. It
 * offers a casting getter, a presence check, and Add, Replace and Remove methods. Add and Replace
 * each build a new component from the nine arguments and pass it to AddComponent or
 * ReplaceComponent, so every call stores its own component object. The prefab, parent and
 * generator arguments are stored as references, not copied.
 */
namespace Entitas {
    public partial class Entity {
        /// <summary>
        /// The getter casts whatever is in the Decorator slot and does no presence check of its
        /// own, so call hasDecorator first when the entity may lack the component.
        /// </summary>
        public DecoratorComponent decorator { get { return (DecoratorComponent)GetComponent(GameComponentIds.Decorator); } }

        public bool hasDecorator { get { return HasComponent(GameComponentIds.Decorator); } }

        public Entity AddDecorator(SceneryType newSceneryType, UnityEngine.GameObject newPrefab, UnityEngine.GameObject newParent, bool newPreDecorate, Utils.FloatGenerator newPeriod, Utils.Vector2Generator newOffset, Utils.FloatGenerator newScale, Utils.IntGenerator newMultiplicity, Utils.FloatGenerator newParallaxFactor) {
            var component = new DecoratorComponent();
            component.sceneryType = newSceneryType;
            component.prefab = newPrefab;
            component.parent = newParent;
            component.preDecorate = newPreDecorate;
            component.period = newPeriod;
            component.offset = newOffset;
            component.scale = newScale;
            component.multiplicity = newMultiplicity;
            component.parallaxFactor = newParallaxFactor;
            return AddComponent(GameComponentIds.Decorator, component);
        }

        /// <summary>
        /// Replace builds a new component instead of editing the current one. Any reference held to
        /// the old decorator keeps its old values after this call.
        /// </summary>
        public Entity ReplaceDecorator(SceneryType newSceneryType, UnityEngine.GameObject newPrefab, UnityEngine.GameObject newParent, bool newPreDecorate, Utils.FloatGenerator newPeriod, Utils.Vector2Generator newOffset, Utils.FloatGenerator newScale, Utils.IntGenerator newMultiplicity, Utils.FloatGenerator newParallaxFactor) {
            var component = new DecoratorComponent();
            component.sceneryType = newSceneryType;
            component.prefab = newPrefab;
            component.parent = newParent;
            component.preDecorate = newPreDecorate;
            component.period = newPeriod;
            component.offset = newOffset;
            component.scale = newScale;
            component.multiplicity = newMultiplicity;
            component.parallaxFactor = newParallaxFactor;
            return ReplaceComponent(GameComponentIds.Decorator, component);
        }

        public Entity RemoveDecorator() {
            return RemoveComponent(GameComponentIds.Decorator);
        }
    }
}
