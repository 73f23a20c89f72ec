/*
 * Game component holding a single float parallax factor.
 */
using Entitas;

[Game]
public class ParallaxComponent : IComponent {
	public float factor;
}
