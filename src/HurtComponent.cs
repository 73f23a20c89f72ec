/*
 * Game component holding a hurt duration as a float.
 */
using Entitas;

[Game]
public class HurtComponent : IComponent {
	public float duration;
}
