/*
 * Sine motion parameters. CalcB returns cycles·π/distance; for example, 2 cycles over 4 units
 * gives π/2.
 */
using Entitas;
using UnityEngine;

using Utils;

[Game]
public class SineMoveComponent : IComponent {
	public bool bounce;
	public float amplitude;
	public float b;
	public float offset;

	public static float CalcB(float distance, float cycles) {
		return cycles * Mathf.PI / distance;
	}
}
