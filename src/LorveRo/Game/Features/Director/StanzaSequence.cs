using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;

namespace LorveRo.Game.Features.Director
{
    public interface StanzaSequence
    {
        /// <summary> Push something into the queue. </summary>
        void Add(Stanza stanza);

        void Remove(Stanza stanza);

        void Clear();

        /// <summary>
        /// The result is wrapped in Maybe, so check it before using the stanza.
        /// </summary>
        Maybe<Stanza> Get();
    }

    /// <summary>
    /// Simple collection whose single purpose is to return a stanza
    /// </summary>
    public class SimpleStanzaSequence : StanzaSequence
    {
        private readonly List<Stanza> stanzas; 

        public SimpleStanzaSequence(List<Stanza> stanzas = null)
        {
            this.stanzas = stanzas ?? new List<Stanza>();
        }

        public void Add(Stanza stanza)
        {
            stanzas.Add(stanza);
        }

        public void Remove(Stanza stanza)
        {
            // Removes the first stanza whose fields are all equal.
            stanzas.Remove(stanza);
        }

        public void Clear()
        { 
            stanzas.Clear();
        }

        /// <summary>
        /// Picks uniformly, with repeats. An empty list gives Empty rather than an error.
        /// </summary>
        public Maybe<Stanza> Get()
        {
            return stanzas.Count == 0 
                ? Maybe<Stanza>.Empty
                : stanzas.Random().ToMaybe();
        }
    }

    /// <summary>
    /// Introduce all the stanzas from one level before moving on to the next.
    /// For each level, the full set of stanzas for that level is sequenced twice (reps),
    /// shuffled together with a selection of past stanzas.
    /// </summary>
    public class LevelWindowStanzaSequence : StanzaSequence
    {
        /// <summary>
        /// Levels are array indexes, so stanza levels must be 0 to 9 unless they equal RewardLevel.
        /// </summary>
        private const int MaxLevels = 10;
        private const int RewardLevel = 777;
        private const int RepCount = 2;            // Number of times a level's stanzas are sequenced before moving to the next level
        private const int MinPastStanzas = 4;      // Min number of past stanzas to sequence 

        /// <summary>
        /// The index is the stanza level.
        /// </summary>
        private readonly List<Stanza>[] stanzas;   // Key: The stzanza level from the stanza definition file
        private readonly List<Stanza> rewardStanzas;

        private int stanzaCount;
        private int maxLevel;
        private int level;  
        private int rep;

        private readonly List<Stanza> pastStanzas; 
        private IEnumerator<Stanza> currentSequence;  

        /// <summary>
        /// Stanzas passed in here are part of the first sequence. Stanzas added later only appear
        /// once the next sequence is built.
        /// </summary>
        public LevelWindowStanzaSequence(List<Stanza> stanzas = null)
        {
            rewardStanzas = new List<Stanza>();
            pastStanzas = new List<Stanza>();

            this.stanzas = new List<Stanza>[MaxLevels];
            for (int i = 0; i < this.stanzas.Length; i++)
            {
                this.stanzas[i] = new List<Stanza>();
            }
            stanzas?.ForEach(Add);

            BuildSequence();
        }

        public void Add(Stanza stanza)
        {
            // Reward stanzas stay out of stanzaCount and maxLevel. They only join sequences at the
            // top level.
            if (stanza.level == RewardLevel)
            {
                rewardStanzas.Add(stanza);
            }
            else
            {
                stanzas[stanza.level].Add(stanza);
                stanzaCount++;
                if (stanza.level > maxLevel)
                {
                    maxLevel = stanza.level;
                }
            }
        }

        public void Remove(Stanza stanza)
        {
            var level = stanza.level;
            if (level == RewardLevel)
            {
                rewardStanzas.Remove(stanza);
            }
            else if (stanzas[level].Remove(stanza))
            {
                stanzaCount--; 
            }
            // maxLevel becomes the highest level that still has stanzas.
            for (var i = stanzas.Length - 1; i >= 0; i--)
            { 
                if (stanzas[i].Count > 0)
                {
                    maxLevel = i;
                    break;
                } 
            }
        }

        public void Clear()
        {
            level = 0;
            rep = 0;
            stanzas.ForEach(s => s.Clear());
            rewardStanzas.Clear();
            pastStanzas.Clear();
            stanzaCount = 0;
            maxLevel = 0;
            currentSequence = Enumerable.Empty<Stanza>().GetEnumerator();
        } 

        /// <summary>
        /// The finished level joins the review pool before advancing. Level stops at maxLevel, so
        /// the top level repeats.
        /// </summary>
        private void BumpLevel()
        {
            // Introduce the just completed level to past stanzas
            stanzas[level].ForEach(s => pastStanzas.Add(s));
            // Increment to the next level
            level = Math.Min(level + 1, maxLevel);
            OnLevelComplete(level);
        }

        private void BuildSequence()
        {
            // With no leveled stanzas the sequence is empty, and Get returns Empty.
            if (stanzaCount == 0)
            {
                currentSequence = Enumerable.Empty<Stanza>().GetEnumerator();
            }
            else
            {
                // Order of levels in sequence:
                // - Same as level (MinPastStanzas shuffled levels from previous attemps (to introduce a light review))
                // Review size grows with level and never drops below 4: level 2 draws 4 past
                // stanzas, level 6 draws 6. Level 6 with 3 stanzas gives a sequence of 9, plus one
                // reward at maxLevel.
                var pastStanzaSeqSize = Math.Max(MinPastStanzas, level);

                var stanzaSequenceBuilder = new ArrayBuilder<Stanza>()
                        .Append(stanzas[level]) // Same as level
                        .Append(pastStanzas.TakeRandom(pastStanzaSeqSize)); // Past

                if (level == maxLevel && rewardStanzas.Count > 0)
                {
                    // Add the reward stanza when we hit the max stanza
                    stanzaSequenceBuilder.Append(rewardStanzas.Random());
                }

                stanzaSequenceBuilder.Shuffle();

                var stanzaSequence = stanzaSequenceBuilder.Build();

                currentSequence = ((IEnumerable<Stanza>) stanzaSequence).GetEnumerator();
            }
        }

        public event Action<int> OnLevelComplete;

        public Maybe<Stanza> Get()
        {
            if (stanzaCount == 0)
            {
                return Maybe<Stanza>.Empty;
            }
            // An exhausted sequence counts one rep. After RepCount reps the level advances. Either
            // way, a fresh shuffled sequence is built; while it is empty (a level without stanzas
            // and no past ones yet) the result is Empty.
            if (!currentSequence.MoveNext())
            {
                rep++;
                if (rep == RepCount)
                {
                    rep = 0;
                    BumpLevel();
                }
                BuildSequence();
                if (!currentSequence.MoveNext())
                {
                    return Maybe<Stanza>.Empty;
                }
            }
            return currentSequence.Current.ToMaybe();
        }
    }
}
