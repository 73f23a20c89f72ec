/*
 * A four-color palette running from darkest shadow to highlight, parsed from strings with
 * ToColor32 and also kept as an array in that same order.
 */
using System;
using UnityEngine;

[Serializable]
public struct Shade {
    public readonly Color32 shadow2;
    public readonly Color32 shadow1;
    public readonly Color32 baseShade;
    public readonly Color32 highlight;
    public readonly Color32[] array;
    public Shade(string shadow2, string shadow1, string baseShade, string highlight) {
        this.shadow2 = shadow2.ToColor32();
        this.shadow1 = shadow1.ToColor32();
        this.baseShade = baseShade.ToColor32();
        this.highlight = highlight.ToColor32();
        array = new[] { this.shadow2, this.shadow1, this.baseShade, this.highlight };
    }
}
