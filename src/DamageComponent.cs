/*
 * Game component naming the obstacle type that caused damage.
 */
using Entitas;

[Game]
public class DamageComponent : IComponent {
	public ObstacleType source;
}
