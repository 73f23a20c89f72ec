/*
 * Stores a starting and a remaining lifetime. AddLifetime sets both to one value.
 * ReplaceLifetimeRemaining keeps the existing initial value, or adds both set to remaining when no
 * lifetime exists.
 */
using Entitas;

[Game]
public class LifetimeComponent : IComponent {
	public float initial;
	public float remaining;
}


public static class LifetimeComponentExtensions {
	public static Entity AddLifetime(this Entity entity, float initial) {
		return entity.AddLifetime(initial, initial);
	}

	public static Entity ReplaceLifetimeRemaining(this Entity entity, float remaining) {
		var current = entity.lifetime;
		if (current == null) {
			return entity.AddLifetime(remaining, remaining);
		}
		return entity.ReplaceLifetime(current.initial, remaining);
	}
}
