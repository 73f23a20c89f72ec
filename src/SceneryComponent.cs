/*
 * Game component tagging an entity with its scenery type.
 */
using Entitas;

[Game]
public class SceneryComponent : IComponent {
	public SceneryType type;
}
