/*
 * Two-axis velocity holding only x and y, with no z.
 */
using Entitas;

[Game]
public class VelocityComponent : IComponent {
	public float x;
	public float y;
}
