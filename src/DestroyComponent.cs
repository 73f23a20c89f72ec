/*
 * An empty marker; DestroySystem destroys every entity in its group.
 */
using Entitas;

[Game]
public class DestroyComponent : IComponent {
}
