/*
 * Single-entity score value with a multiplier, reset to 0 and 1 at setup.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class ScoreComponent : IComponent {
	public float value;
	public float multiplier;
}
