/*
 * Game component holding a single float rotation angle.
 */
using Entitas;

[Game]
public class RotationComponent : IComponent {
	public float angle;
}
