/*
 * Field-less Entitas flag of the game pool, kept on one entity (SingleEntity).
 */
using Entitas;
using Entitas.CodeGenerator;

[Game, SingleEntity]
public class SpawnComponent : IComponent {
}
