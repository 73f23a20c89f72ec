/*
 * Single-entity speed value, set to the configured run speed at setup.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class SpeedComponent : IComponent {
	public float value;
}
