/*
 * Records on an entity whether its stanza was hit, as a boolean in a StanzaStatsComponent from the
 * Game.Components.Director namespace, with typed read, add, replace and remove.
 */
namespace Entitas {
    public partial class Entity {
        /// <summary>
        /// Check hasStanzaStats first: Entitas GetComponent throws when the component is missing.
        /// </summary>
        public Game.Components.Director.StanzaStatsComponent stanzaStats { get { return (Game.Components.Director.StanzaStatsComponent)GetComponent(GameComponentIds.StanzaStats); } }

        public bool hasStanzaStats { get { return HasComponent(GameComponentIds.StanzaStats); } }

        public Entity AddStanzaStats(bool newWasHit) {
            var component = new Game.Components.Director.StanzaStatsComponent();
            component.wasHit = newWasHit;
            return AddComponent(GameComponentIds.StanzaStats, component);
        }

        public Entity ReplaceStanzaStats(bool newWasHit) {
            var component = new Game.Components.Director.StanzaStatsComponent();
            component.wasHit = newWasHit;
            return ReplaceComponent(GameComponentIds.StanzaStats, component);
        }

        public Entity RemoveStanzaStats() {
            return RemoveComponent(GameComponentIds.StanzaStats);
        }
    }
}
