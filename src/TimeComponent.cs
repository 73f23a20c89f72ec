/*
 * Single-entity component holding a frame time delta, reset to 0 at setup.
 */
using Entitas;
using Entitas.CodeGenerator;

[Game, SingleEntity]
public class TimeComponent : IComponent {
	public float delta;
}
