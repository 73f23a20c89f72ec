/*
 * Game flag component with no fields; only its presence matters.
 */
using Entitas;

[Game]
public class DontCleanupComponent : IComponent {
}
