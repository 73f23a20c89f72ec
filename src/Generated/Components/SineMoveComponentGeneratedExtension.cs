/*
 * Gives Entity typed access to a SineMoveComponent holding a bool, bounce, and three floats,
 * amplitude, b and offset. It offers a presence check and Add, Replace and Remove methods that
 * each store a newly built component.
 */
namespace Entitas {
    public partial class Entity {
        public SineMoveComponent sineMove { get { return (SineMoveComponent)GetComponent(GameComponentIds.SineMove); } }

        public bool hasSineMove { get { return HasComponent(GameComponentIds.SineMove); } }

        public Entity AddSineMove(bool newBounce, float newAmplitude, float newB, float newOffset) {
            var component = new SineMoveComponent();
            component.bounce = newBounce;
            component.amplitude = newAmplitude;
            component.b = newB;
            component.offset = newOffset;
            return AddComponent(GameComponentIds.SineMove, component);
        }

        /// <summary>
        /// All four fields must be supplied on Replace, since a new component is built. To change
        /// only amplitude, pass the current bounce, b and offset back in.
        /// </summary>
        public Entity ReplaceSineMove(bool newBounce, float newAmplitude, float newB, float newOffset) {
            var component = new SineMoveComponent();
            component.bounce = newBounce;
            component.amplitude = newAmplitude;
            component.b = newB;
            component.offset = newOffset;
            return ReplaceComponent(GameComponentIds.SineMove, component);
        }

        public Entity RemoveSineMove() {
            return RemoveComponent(GameComponentIds.SineMove);
        }
    }
}
