using Entitas;
using Utils;
using LorveRo.Game.Components;
using Assets.Scripts.Utils;
using LorveRo.Game.Configurations;

namespace LorveRo.Game.Features.Director {
	public interface StanzaSequence {

		/// <summary> Push something into the queue. </summary>
		void Add(Stanza stanza);

		void Remove(Stanza stanza);

		void Clear();

		/// <summary>
		/// The result is wrapped in Maybe, so check it before using the stanza.
		/// </summary>
		Maybe<Stanza> Get();
	}
}
