/*
 * Gives Entity typed access to an InStanzaComponent whose stanza field holds a reference to
 * another Entity. It offers a presence check and Add, Replace and Remove methods that each store a
 * new component.
 */
namespace Entitas {
    public partial class Entity {
        public InStanzaComponent inStanza { get { return (InStanzaComponent)GetComponent(GameComponentIds.InStanza); } }

        public bool hasInStanza { get { return HasComponent(GameComponentIds.InStanza); } }

        /// <summary>
        /// The entity reference is stored as given, with no check here, so a null argument is kept.
        /// </summary>
        public Entity AddInStanza(Entitas.Entity newStanza) {
            var component = new InStanzaComponent();
            component.stanza = newStanza;
            return AddComponent(GameComponentIds.InStanza, component);
        }

        public Entity ReplaceInStanza(Entitas.Entity newStanza) {
            var component = new InStanzaComponent();
            component.stanza = newStanza;
            return ReplaceComponent(GameComponentIds.InStanza, component);
        }

        public Entity RemoveInStanza() {
            return RemoveComponent(GameComponentIds.InStanza);
        }
    }
}
