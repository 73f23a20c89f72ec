/*
 * Exposes a DestroyStanza tag on Entity as a bool that adds or removes one shared static
 * component, plus a chainable setter.
 */
namespace Entitas {
    public partial class Entity {
        static readonly DestroyStanzaComponent destroyStanzaComponent = new DestroyStanzaComponent();

        public bool isDestroyStanza {
            get { return HasComponent(GameComponentIds.DestroyStanza); }
            set {
                if(value != isDestroyStanza) {
                    if(value) {
                        AddComponent(GameComponentIds.DestroyStanza, destroyStanzaComponent);
                    } else {
                        RemoveComponent(GameComponentIds.DestroyStanza);
                    }
                }
            }
        }

        /// <summary>
        /// Returns this so tag setters chain; for example,
        /// entity.IsDestroyStanza(true).IsDestroy(true) sets both tags in one expression.
        /// </summary>
        public Entity IsDestroyStanza(bool value) {
            isDestroyStanza = value;
            return this;
        }
    }
}
