// Replacement for the Entitas ECS library: matchers, which say which entities a group holds.
using System.Collections.Generic;
using System.Linq;

namespace Entitas {
    public interface IMatcher {
        int[] indices { get; }
        bool Matches(Entity entity);
    }

    /// <summary>
    /// What Matcher.AllOf returns, so that AnyOf can follow: AllOf(a).AnyOf(b, c).
    /// </summary>
    public interface IAllOfMatcher : IMatcher {
        IMatcher AnyOf(params int[] indices);
        IMatcher AnyOf(params IMatcher[] matchers);
    }

    public class Matcher : IAllOfMatcher {
        int[] _allOf = new int[0];
        int[] _anyOf = new int[0];
        int[] _indices;

        /// <summary>
        /// Names by component index, for ToString; without them the indices are printed.
        /// </summary>
        public string[] componentNames;

        Matcher() {
        }

        /// <summary>
        /// Every index either list names, sorted.
        /// </summary>
        public int[] indices {
            get {
                if (_indices == null) {
                    _indices = _allOf.Union(_anyOf).OrderBy(i => i).ToArray();
                }
                return _indices;
            }
        }

        public static IAllOfMatcher AllOf(params int[] indices) {
            return new Matcher { _allOf = Distinct(indices) };
        }

        /// <summary>
        /// Joins the indices of the given matchers, e.g. AllOf(GameMatcher.Position, GameMatcher.View).
        /// </summary>
        public static IAllOfMatcher AllOf(params IMatcher[] matchers) {
            var matcher = (Matcher)AllOf(IndicesOf(matchers));
            matcher.componentNames = NamesOf(matchers);
            return matcher;
        }

        public static IMatcher AnyOf(params int[] indices) {
            return new Matcher { _anyOf = Distinct(indices) };
        }

        public static IMatcher AnyOf(params IMatcher[] matchers) {
            var matcher = (Matcher)AnyOf(IndicesOf(matchers));
            matcher.componentNames = NamesOf(matchers);
            return matcher;
        }

        IMatcher IAllOfMatcher.AnyOf(params int[] indices) {
            return new Matcher { _allOf = _allOf, _anyOf = Distinct(indices), componentNames = componentNames };
        }

        IMatcher IAllOfMatcher.AnyOf(params IMatcher[] matchers) {
            var matcher = (Matcher)((IAllOfMatcher)this).AnyOf(IndicesOf(matchers));
            matcher.componentNames = componentNames ?? NamesOf(matchers);
            return matcher;
        }

        /// <summary>
        /// Has every AllOf component and, if AnyOf names any, at least one of those.
        /// </summary>
        public bool Matches(Entity entity) {
            return entity.HasComponents(_allOf) && (_anyOf.Length == 0 || entity.HasAnyComponent(_anyOf));
        }

        static int[] Distinct(int[] indices) {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        static int[] IndicesOf(IMatcher[] matchers) {
            return matchers.SelectMany(m => m.indices).ToArray();
        }

        static string[] NamesOf(IMatcher[] matchers) {
            return matchers.OfType<Matcher>().Select(m => m.componentNames).FirstOrDefault(n => n != null);
        }

        /// <summary>
        /// Matchers with the same index lists are equal, so a pool keeps one group for them.
        /// </summary>
        public override bool Equals(object obj) {
            var other = obj as Matcher;
            return other != null && _allOf.SequenceEqual(other._allOf) && _anyOf.SequenceEqual(other._anyOf);
        }

        public override int GetHashCode() {
            int hash = _anyOf.Length;
            foreach (var index in _allOf.Concat(_anyOf)) {
                hash = hash * 31 + index;
            }
            return hash;
        }

        /// <summary>
        /// E.g. "AllOf(Position, Velocity)" or "AllOf(Position).AnyOf(Velocity, RunVelocity)".
        /// </summary>
        public override string ToString() {
            var parts = new List<string>();
            if (_allOf.Length > 0) {
                parts.Add("AllOf(" + Names(_allOf) + ")");
            }
            if (_anyOf.Length > 0) {
                parts.Add("AnyOf(" + Names(_anyOf) + ")");
            }
            return string.Join(".", parts);
        }

        string Names(int[] indices) {
            return string.Join(", ", indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
        }
    }
}
