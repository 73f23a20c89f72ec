/*
 * Game component linking an entity to the stanza entity that contains it.
 */
using Entitas;

[Game]
public class InStanzaComponent : IComponent
{
    public Entity stanza;
}
