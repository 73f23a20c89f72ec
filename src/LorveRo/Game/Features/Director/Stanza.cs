/*
 * Holds a stanza definition: id, level, respite and a layout string. Parse builds these from text,
 * one definition per line, logging and skipping malformed lines. StanzaDestructSystem tears down a
 * stanza entity once it gains DestroyStanza. It destroys every part whose StanzaDestructId matches
 * the stanza's instance id, publishes StanzaPassed with whether it was hit, and destroys the
 * stanza entity itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Entitas;
using UniRx;
using UnityEngine;

namespace LorveRo.Game.Features.Director
{
    [Serializable]
    public struct Stanza
    {
        public readonly int id;
        public readonly int level;
        public readonly int respite;
        public readonly string lines;

        public Stanza(int id, int level, int respite, string lines)
        {
            this.id = id;
            this.level = level;
            this.respite = respite;
            this.lines = lines;
        }

        /// <summary>
        /// A valid line has three integers separated by semicolons, then a layout using only these
        /// characters, e.g. "4;2;1;B_M,1!".
        /// </summary>
        private static readonly Regex LineFormat = new Regex(@"^\d+;\d+;\d+;[BERMNT123!,_]+$");

        public static List<Stanza> Parse(string text)
        {
            var stanzas = new List<Stanza>();
            // Lines must be separated by Environment.NewLine; empty entries between separators are
            // dropped.
            var lines = text.Split(new [] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                // Trimming removes leftover whitespace, so lines that are only whitespace are
                // skipped.
                var trimmedLine = line.Trim();
                if (trimmedLine.Length == 0)
                {
                    continue;
                }

                if (!LineFormat.IsMatch(trimmedLine))
                {
                    Debug.LogWarning("Skipping obstacle stanza definition (invalid format): " + trimmedLine);
                    continue;
                }

                // The regex guarantees exactly four parts of digits, though int.Parse still throws
                // OverflowException for numbers too large for int.
                var comps = trimmedLine.Split(';');
                var stanza = new Stanza(
                    int.Parse(comps[0]),
                    int.Parse(comps[1]),
                    int.Parse(comps[2]),
                    comps[3]);

                stanzas.Add(stanza);
            }
            return stanzas;
        }
    }

    [global::Game]
    public class StanzaDestructSystem : ISetPool, IReactiveSystem
    {
        /// <summary>
        /// This group holds every entity tagged with a StanzaDestructId; per stanza, the entities
        /// are filtered by id.
        /// </summary>
        private Entitas.Group inStanza;

        public StanzaDestructSystem()
        {
        }

        public TriggerOnEvent trigger
        {
            get { return GameMatcher.DestroyStanza.OnEntityAdded(); }
        }

        public void SetPool(Pool pool)
        {
            this.inStanza = pool.GetGroup(GameMatcher.StanzaDestructId);
        }

        public void Execute(List<Entity> entities)
        {
            var evts = GameController.Instance.events;
            foreach (var entity in entities)
            {
                // This instance id is the creation index that StanzaBuilder stores both on the
                // stanza and on each part's StanzaDestructId.
                var stanzaId = entity.stanza.instanceId;
                var matchedStanzaParts = inStanza.GetEntities().Where(e => e.stanzaDestructId.stanzaId == stanzaId);
                foreach (var stanzaPart in matchedStanzaParts)
                {
                    stanzaPart.isDestroy = true;
                }

                // A stanza without stats is reported as not hit.
                var hit = false;
                if (entity.hasStanzaStats)
                {
                    hit = entity.stanzaStats.wasHit;
                }
                evts.StanzaPassed.OnNext(new StanzaPassed(entity.stanza.stanzaDef, hit));

                entity.isDestroy = true;
            }
        }
    }
}
