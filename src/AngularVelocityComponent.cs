/*
 * Game component holding one float angular speed, named omega.
 */
using Entitas;

[Game]
public class AngularVelocityComponent : IComponent {
	public float omega;
}
