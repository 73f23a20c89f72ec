/*
 * Advances each stanza's lifecycle as it moves. An Undeveloped stanza whose x has passed left of
 * the ground's right bound becomes Developed and raises the pool's spawn flag. A Developed stanza
 * whose right end, x plus Width(), has passed the ground's left bound becomes Destroyed and gains
 * DestroyStanza, which StanzaDestructSystem then handles.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Introduces new stanzas
/// </summary>
[Game]
public class StanzaUpdateSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool pool;
    Meta.CameraProperties camProps;

    public StanzaUpdateSystem() {}

    public TriggerOnEvent trigger
    {
        get { return Matcher.AllOf(GameMatcher.Stanza, GameMatcher.Position).OnEntityAdded(); }
    }

    /// <summary>
    /// Entities that lost Stanza or Position before execution are dropped from the batch.
    /// </summary>
    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(GameMatcher.Stanza, GameMatcher.Position); }
    }

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        camProps = Meta.AppCon.Instance.CamProps;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var stanza = entity.stanza;
            switch (stanza.status)
            {
                case StanzaStatus.Undeveloped:
                    // Example: with groundBounds.right = 10, a stanza at x = 9.5 becomes
                    // Developed.
                    if (entity.position.x < camProps.groundBounds.right)
                    {
                        entity.UpdateStanzaStatus(StanzaStatus.Developed);
                        pool.isSpawn = true;
                    }
                    break;
                case StanzaStatus.Developed:
                    if (entity.position.x + stanza.Width() < camProps.groundBounds.left)
                    {
                        // Destroyed stanzas fall into the empty case below, so DestroyStanza is
                        // added only on this one transition.
                        entity.UpdateStanzaStatus(StanzaStatus.Destroyed).IsDestroyStanza(true);
                    }
                    break; 
                case StanzaStatus.Destroyed:
                    break;
                default:
                    // A status outside the three handled values throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
