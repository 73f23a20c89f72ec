/*
 * Game component holding a factor; BaseConfig gives trees 1 and clouds 0.5.
 */
using Entitas;

[Game]
public class RunVelocityComponent : IComponent {
	public float factor;
}
