/*
 * Single-entity component holding the stanza sequence that BaseConfig.SetupDirector installs.
 */
using Entitas;
using Entitas.CodeGenerator;

using LorveRo.Game.Features.Director;

[Game, SingleEntity]
public class DirectorComponent : IComponent {
	public StanzaSequence stanzas;
}
