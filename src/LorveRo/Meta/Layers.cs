/*
 * Holds one shared Layer per named layer, each built once through Layer.For, so callers use fields
 * instead of layer-name strings.
 */
using Utils;

namespace LorveRo.Meta {
    public static class Layers {
        public static readonly Layer Player = Layer.For("Player");
        public static readonly Layer Obstacle = Layer.For("Obstacle");
        public static readonly Layer Screen = Layer.For("Screen");
        public static readonly Layer Stanza = Layer.For("Stanza");
        public static readonly Layer Ballistic = Layer.For("Ballistic");
    }
}
