/*
 * Single-entity component with one boolean on flag.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class JumpingComponent : IComponent {
	public bool on;
}
