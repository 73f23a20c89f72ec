/*
 * A component with no fields, assigned to the Game pool by its attribute.
 */
using Entitas;

[Game]
public class GravityComponent : IComponent {
}
