/*
 * Setting isThrowing first creates or keeps the single throwing entity, which is then fetched and
 * given a lifetime equal to the configured throw duration.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class ThrowingComponent : IComponent {
}


public static class ThrowingComponentExtensions {
	public static Entity StartThrow(this Pool pool) {
		pool.isThrowing = true;
		var throwing = pool.throwingEntity;
		throwing.AddLifetime(GameController.Instance.properties.throwDuration);
		return throwing;
	}
}
