/*
 * Game component holding the integer id of a stanza instance.
 */
using Entitas;
using UnityEngine;

[Game]
public class StanzaDestructIdComponent : IComponent {
	public int stanzaId;
}
