/*
 * Single-entity flag component with no fields; only its presence matters.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class PlayerHitComponent : IComponent {
}
