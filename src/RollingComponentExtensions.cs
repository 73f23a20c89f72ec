/*
 * StartRoll sets the rolling flag, then gives the single rolling entity a lifetime equal to the
 * configured roll duration.
 */
using Entitas;
using UnityEngine;

public static class RollingComponentExtensions {
	public static Entity StartRoll(this Pool pool) {
		pool.isRolling = true;
		var roll = pool.rollingEntity;
		roll.AddLifetime(GameController.Instance.properties.rollDuration);
		return roll;
	}
}
