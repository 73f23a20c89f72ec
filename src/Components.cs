/*
 * Shared helpers: zero tests for position and velocity that apply Mathf.Approximately to each
 * axis, and a bulk step that flags every pool entity for destruction.
 */
using Entitas;

public static class Components {
	public static bool IsZero(this PositionComponent position) {
		return UnityEngine.Mathf.Approximately(0, position.x)
			&& UnityEngine.Mathf.Approximately(0, position.y)
			&& UnityEngine.Mathf.Approximately(0, position.z);
	}

	/// <summary>
	/// Velocity has only x and y, so there is no z to check.
	/// </summary>
	public static bool IsZero(this VelocityComponent velocity) {
		return UnityEngine.Mathf.Approximately(0, velocity.x)
			&& UnityEngine.Mathf.Approximately(0, velocity.y);
	}

	public static void SetDestroyAll(this Pool pool) {
		foreach (var e in pool.GetEntities()) {
			e.isDestroy = true;
		}
	}
}
