/*
 * Game component holding a reference to another entity.
 */
using Entitas;

[Game]
public class WatchedEntityComponent : IComponent {
	public Entity value;
}
