/*
 * Single-entity time scale value, set to 1 at setup.
 */
using Entitas;
using Entitas.CodeGenerator;

[Game, SingleEntity]
public class TimeScaleComponent : IComponent {
	public float value;
}
