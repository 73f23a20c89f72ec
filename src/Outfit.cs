/*
 * Describes a character's look, read from a skeleton's current skin name and slot attachments plus
 * two shade indices. Copy makes a copy that can be edited alone, and the shade methods turn the
 * indices into palette entries.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public struct Outfit {
    public Gender gender;
    public string hat;
    public OutfitColor outfitColor;
    public string axe;
    public string[] beard;
    public int hair;
    public int skin;

    public static Outfit From(SkeletonAnimation sa, int hairShade, int skinShade) {
        var skin = sa.skeleton.skin.Name;
        // Any skin name not starting with "Male" counts as Female.
        var gender = skin.StartsWith("Male") ? Gender.Male : Gender.Female;
        // Colors are checked in the order Blue, Purple, Green, and Red is the default.
        var outfitColor = skin.Contains("Blue") ? OutfitColor.Blue 
            : skin.Contains("Purple") ? OutfitColor.Purple 
            : skin.Contains("Green") ? OutfitColor.Green
            : OutfitColor.Red;
        // One attachment name per beard slot, in the order of Outfits.Beards.Slots.
        var beard = Outfits.Beards.Slots.Select(s => sa.skeleton.FindSlot(s).attachment.Name).ToArray();
        return new Outfit {
            gender = gender,
            hat = sa.skeleton.FindSlot(Outfits.Hats.Slot).attachment.Name,
            outfitColor = outfitColor,
            axe = sa.skeleton.FindSlot(Outfits.Axes.Slot).attachment.Name,
            beard = beard,
            hair = hairShade,
            skin = skinShade
        };
    }

    /// <summary>
    /// The beard array is cloned so that editing the copy's beard leaves the original alone; the
    /// other fields are values or strings.
    /// </summary>
    public Outfit Copy() =>
        new Outfit {
            gender = gender,
            hat = hat,
            outfitColor = outfitColor,
            axe = axe,
            beard = beard.Clone() as string[],
            hair = hair,
            skin = skin
        };

    /// <summary>
    /// skin is an index into SkinShades; an out-of-range value throws IndexOutOfRangeException.
    /// </summary>
    public Shade SkinShade() => Outfits.SkinShades[skin];

    public Shade HairShade() => Outfits.HairShades[hair];
}
