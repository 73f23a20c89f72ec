/*
 * Component without a context attribute, holding a single wasHit flag.
 */
using Entitas;
using UnityEngine;

using LorveRo.Meta;

namespace Game.Components.Director {
	public class StanzaStatsComponent : IComponent {
		public bool wasHit;
	}
}
