/*
 * Flag for the single chopping entity. StartChop sets the flag, then gives that entity a lifetime
 * equal to the configured chop duration.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class ChoppingComponent : IComponent {
}


public static class ChoppingComponentExtensions {
	public static Entity StartChop(this Pool pool) {
		pool.isChopping = true;
		var chop = pool.choppingEntity;
		chop.AddLifetime(GameController.Instance.properties.chopDuration);
		return chop;
	}
}
