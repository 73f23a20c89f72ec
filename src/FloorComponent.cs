/*
 * Game component holding a floor height; the player starts with 0.
 */
using Entitas;

[Game]
public class FloorComponent : IComponent {
	public float y;
}
