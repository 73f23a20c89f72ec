/*
 * Game component holding an obstacle's type and line count, both copied onto collisions.
 */
using Entitas;

[Game]
public class ObstacleComponent : IComponent {
	public ObstacleType type;
	public int lines;
}
