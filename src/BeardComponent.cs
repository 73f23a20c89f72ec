/*
 * Single-entity game component holding an integer beard count; BaseConfig seeds it from
 * StartingBeard.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class BeardComponent : IComponent {
	public int value;
}
