/*
 * Three-axis position component; the extension adds a position from a Vector3 by copying its x, y
 * and z.
 */
using Entitas;
using UnityEngine;

[Game]
public class PositionComponent : IComponent {
	public float x;
	public float y;
	public float z;
}


public static class PositionComponentExtensions {
	public static Entity AddPosition(this Entity entity, Vector3 position)
	{
		return entity.AddPosition(position.x, position.y, position.z);
    }
}
