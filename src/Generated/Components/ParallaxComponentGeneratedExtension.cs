/*
 * Gives Entity typed access to a ParallaxComponent holding one float, factor. It offers a presence
 * check and Add, Replace and Remove methods that build and store new components.
 */
namespace Entitas {
    public partial class Entity {
        public ParallaxComponent parallax { get { return (ParallaxComponent)GetComponent(GameComponentIds.Parallax); } }

        public bool hasParallax { get { return HasComponent(GameComponentIds.Parallax); } }

        public Entity AddParallax(float newFactor) {
            var component = new ParallaxComponent();
            component.factor = newFactor;
            return AddComponent(GameComponentIds.Parallax, component);
        }

        /// <summary>
        /// Replace builds a new component, so anyone holding the previous instance still sees the
        /// old factor.
        /// </summary>
        public Entity ReplaceParallax(float newFactor) {
            var component = new ParallaxComponent();
            component.factor = newFactor;
            return ReplaceComponent(GameComponentIds.Parallax, component);
        }

        public Entity RemoveParallax() {
            return RemoveComponent(GameComponentIds.Parallax);
        }
    }
}
