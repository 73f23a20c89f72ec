/*
 * Tags an entity with the integer id of a stanza, kept in a component that Add, Replace and Remove
 * manage under GameComponentIds.StanzaDestructId.
 */
namespace Entitas {
    public partial class Entity {
        public StanzaDestructIdComponent stanzaDestructId { get { return (StanzaDestructIdComponent)GetComponent(GameComponentIds.StanzaDestructId); } }

        public bool hasStanzaDestructId { get { return HasComponent(GameComponentIds.StanzaDestructId); } }

        public Entity AddStanzaDestructId(int newStanzaId) {
            var component = new StanzaDestructIdComponent();
            component.stanzaId = newStanzaId;
            return AddComponent(GameComponentIds.StanzaDestructId, component);
        }

        /// <summary>
        /// Builds a fresh component and swaps it in, and Entitas adds it when none is present, so
        /// this also works as a first add.
        /// </summary>
        public Entity ReplaceStanzaDestructId(int newStanzaId) {
            var component = new StanzaDestructIdComponent();
            component.stanzaId = newStanzaId;
            return ReplaceComponent(GameComponentIds.StanzaDestructId, component);
        }

        public Entity RemoveStanzaDestructId() {
            return RemoveComponent(GameComponentIds.StanzaDestructId);
        }
    }
}
