/*
 * Holds a stanza's definition, status, instance id and width in lines. UpdateStanzaStatus rebuilds
 * the component with a new status and keeps the other fields.
 */
using System;
using Entitas;

using LorveRo.Game.Features.Director;

[Game]
public class StanzaComponent : IComponent {
	public Stanza stanzaDef;
	public StanzaStatus status;
	public int instanceId;
	public int lineWidth;
}


public static class StanzaComponentExtensions {
	public static Entity UpdateStanzaStatus(this Entity entity, StanzaStatus status)
    {
        if (!entity.hasStanza)
        {
            // Replacing requires an existing component, so a missing stanza is reported as an
            // ArgumentException.
            throw new ArgumentException("Entity does not have a Stanza, so it cannot be updated.");
        }

        var stanza = entity.stanza;

        return entity.ReplaceStanza(stanza.stanzaDef, status, stanza.instanceId, stanza.lineWidth);
    }

	/// <summary>
	/// Converts the line width to world units, e.g. 4 lines at a foot of 0.5 gives 2.
	/// </summary>
	public static float Width(this StanzaComponent stanza)
	{
		return stanza.lineWidth * GameController.Instance.properties.foot;
	}
}
