/*
 * Lets an entity carry a stanza record: its definition, its status, an instance id and a line
 * width. Add and Replace each build a new component from the four arguments instead of editing the
 * stored one, so a reference held to the old component keeps its old values.
 */
namespace Entitas {
    public partial class Entity {
        public StanzaComponent stanza { get { return (StanzaComponent)GetComponent(GameComponentIds.Stanza); } }

        public bool hasStanza { get { return HasComponent(GameComponentIds.Stanza); } }

        public Entity AddStanza(LorveRo.Game.Features.Director.Stanza newStanzaDef, StanzaStatus newStatus, int newInstanceId, int newLineWidth) {
            var component = new StanzaComponent();
            component.stanzaDef = newStanzaDef;
            component.status = newStatus;
            component.instanceId = newInstanceId;
            component.lineWidth = newLineWidth;
            // Entitas AddComponent throws if the entity already has a Stanza; ReplaceStanza
            // overwrites one instead.
            return AddComponent(GameComponentIds.Stanza, component);
        }

        public Entity ReplaceStanza(LorveRo.Game.Features.Director.Stanza newStanzaDef, StanzaStatus newStatus, int newInstanceId, int newLineWidth) {
            var component = new StanzaComponent();
            component.stanzaDef = newStanzaDef;
            component.status = newStatus;
            component.instanceId = newInstanceId;
            component.lineWidth = newLineWidth;
            return ReplaceComponent(GameComponentIds.Stanza, component);
        }

        public Entity RemoveStanza() {
            return RemoveComponent(GameComponentIds.Stanza);
        }
    }
}
