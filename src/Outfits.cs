/// <summary>
/// Static catalog of character appearance: gender and color choices, skin and hair color palettes,
/// and Spine skin, slot and attachment names for hats, axes and beards. Skins.For and
/// Hats.WithColor build color-specific names from a base name and an OutfitColor. Random produces a
/// default Outfit from these tables.
/// </summary>
public static class Outfits {
    public static readonly Gender[] Genders = new Gender[] {
        Gender.Male,
        Gender.Female
    };

    /// <summary>
    /// Red, Green, Blue and Purple start with distinct letters, which Hats.WithColor uses as
    /// hat-name suffixes.
    /// </summary>
    public static readonly OutfitColor[] OutfitColors = new OutfitColor[] {
        OutfitColor.Red, OutfitColor.Green, OutfitColor.Blue, OutfitColor.Purple
    };

    /// <summary>
    /// Eight palettes of four hex color strings each; Random stores the result of RandomIndex on
    /// this array as the outfit's skin value.
    /// </summary>
    public static readonly Shade[] SkinShades = new Shade[] {
        new Shade("8C8C8C", "A4A4A4", "BCBCBC", "D4D4D4"),
        new Shade("cba89b", "d1b2a6", "d7bcb1", "e2cfc7"),
        new Shade("c2a284", "c7aa8d", "ccb196", "d9c4ad"),
        new Shade("c28f74", "c7987d", "cca087", "d9b39c"),
        new Shade("9e6d4c", "a37553", "a87b5a", "b58c6d"),
        new Shade("946a3b", "997242", "9d7d56", "ab8e68"),
        new Shade("5c3428", "613a2e", "674134", "734e40"),
        new Shade("42241b", "47291f", "4c2e24", "593a2f"),
    };

    /// <summary>
    /// Same layout as SkinShades; Random stores an index from here as the outfit's hair value.
    /// </summary>
    public static readonly Shade[] HairShades = new Shade[] {
        new Shade("2C2C2C", "444444", "5C5C5C", "747474"),
        new Shade("35261f", "4b352b", "6b5043", "917264"),
        new Shade("82674e", "967759", "b89778", "debd9e"),
        new Shade("030202", "140e14", "2c222b", "524450"),
        new Shade("803522", "943c26", "b6523a", "db6f53"),
        new Shade("afb066", "c3c470", "e3e591", "f9faac"),
        new Shade("3b312b", "4f423a", "71635a", "968981"),
        new Shade("a18c8a", "b59d9a", "d6c4c2", "f2eceb"),
    };
    
    /// <summary>
    /// Skin names in the same form that For builds, one per gender and color.
    /// </summary>
    public static class Skins {
        public static readonly string MaleRed    = "MaleRedSkin";
        public static readonly string MaleGreen  = "MaleGreenSkin";
        public static readonly string MaleBlue   = "MaleBlueSkin";
        public static readonly string MalePurple = "MalePurpleSkin";

        public static readonly string FemaleRed    = "FemaleRedSkin";
        public static readonly string FemaleGreen  = "FemaleGreenSkin";
        public static readonly string FemaleBlue   = "FemaleBlueSkin";
        public static readonly string FemalePurple = "FemalePurpleSkin";

        /// <summary>
        /// Enum names are concatenated, e.g. Female and Purple give "FemalePurpleSkin".
        /// </summary>
        public static string For(Gender gender, OutfitColor color) => gender + $"{color}" + "Skin";
    }

    public static class Axes {
        /// <summary>
        /// The slot name and the default attachment name are the same string.
        /// </summary>
        public static readonly string Slot     = "Axe";

        public static readonly string Normal    = "Axe";
        public static readonly string Balloon   = "BalloonAxe";
        public static readonly string Megalodon = "MagAxe";
        public static readonly string Viking    = "VikingAxe";
    }
    
    public static class Beards {
        public static readonly string Base  = "BeardBase";
        public static readonly string Slot1 = "BeardSeg1";
        public static readonly string Slot2 = "BeardSeg2";
        public static readonly string Slot3 = "BeardSeg3";
        public static readonly string Slot4 = "BeardSeg4";

        /// <summary>
        /// Index 0 to 3 selects the segment that OutfitSelection.SetBeard(int, string) sets.
        /// </summary>
        public static readonly string[] Slots = new[] { Slot1, Slot2, Slot3, Slot4 };

        public static readonly string BeardNormal   = "BeardNormal";

        public static readonly string BeardBraids   = "BeardBraids";
        public static readonly string BeardFeather  = "BeardFeather";
        public static readonly string BeardRainbow  = "BeardRainbow";
        public static readonly string BeardSquirrel = "BeardSquirrel";
        public static readonly string BeardTree     = "BeardTree";
        public static readonly string BeardCthulu   = "BeardCthulu";
    }

    public static class Hats {
        /// <summary>
        /// Hats and plain hair share this one slot, so setting a hat replaces the hair attachment.
        /// </summary>
        public static readonly string Slot = "Hair";

        public static readonly string Hair       = "Hair";
        public static readonly string HeadBeanieR   = "HeadBeanieR";
        public static readonly string HeadBeanieG   = "HeadBeanieG";
        public static readonly string HeadBeanieB   = "HeadBeanieB";
        public static readonly string HeadBeanieP   = "HeadBeanieP";
        public static readonly string HeadMooseR    = "HeadMooseR";
        public static readonly string HeadMooseG    = "HeadMooseG";
        public static readonly string HeadMooseB    = "HeadMooseB";
        public static readonly string HeadMooseP    = "HeadMooseP";
        public static readonly string HeadTrapperR  = "HeadTrapperR";
        public static readonly string HeadTrapperG  = "HeadTrapperG";
        public static readonly string HeadTrapperB  = "HeadTrapperB";
        public static readonly string HeadTrapperP  = "HeadTrapperP";

        public static string WithColor(string hat, OutfitColor color) {
            // Any name ending in a capital R, G, B or P counts as colored: "HeadMooseR" with Blue
            // becomes "HeadMooseB". "Hair" ends in a lowercase r, so it is returned unchanged.
            if (hat.EndsWith("R") || hat.EndsWith("G") || hat.EndsWith("B") || hat.EndsWith("P")) {
                string head = hat.Substring(0, hat.Length - 1);
                // The suffix is the first letter of the color's enum name.
                return head + $"{color}"[0];
            }
            else return hat;
        }
    }

    /// <summary>
    /// Fixed parts are plain hair, the normal axe and the normal beard in all four segments;
    /// gender, color and both shade indices are random.
    /// </summary>
    public static Outfit Random() {
        return new Outfit {
            gender = Genders.Random(),
            hat = Hats.Hair,
            outfitColor = OutfitColors.Random(),
            axe = Axes.Normal,
            beard = new[] {
                Beards.BeardNormal,
                Beards.BeardNormal,
                Beards.BeardNormal,
                Beards.BeardNormal,
            },
            hair = HairShades.RandomIndex(1),
            skin = SkinShades.RandomIndex(1),
        };
    }
}
