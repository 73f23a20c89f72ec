/*
 * Single-entity player component holding the jump launch speeds computed in
 * BaseConfig.SetupPlayer.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class PlayerComponent : IComponent {
	public float maxJumpVelocity;
	public float minJumpVelocity;
	public float remJumpVelocity;
}
