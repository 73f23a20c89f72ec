/*
 * Builds 256-entry color ramps that run from black through a shade's four colors to white, and can
 * turn a ramp into a texture by repeating it on each row. The skin and hair ramps differ only in
 * where the four stops sit.
 */
using UnityEngine;

public static class GradientGenerator {

    public static Color32[] GenerateSkinGradient(Shade shade) =>
        GenerateShadeGradientLerp(shade, stops: new[] { 140, 164, 188, 212 });
    
    public static Color32[] GenerateHairGradient(Shade shade) =>
        GenerateShadeGradientLerp(shade, stops: new[] { 44, 68, 92, 116 });

    /// <summary>
    /// Stops must rise within 0 to 256. With the skin stops, entries 0 to 139 blend black into
    /// shadow2, 140 to 163 shadow2 into shadow1, and so on, and 212 to 255 blend highlight into
    /// white.
    /// </summary>
    public static Color32[] GenerateShadeGradientLerp(Shade shade, int[] stops) {
        var row = new Color32[256];
        LerpFill(ref row, 0, stops[0], Color.black, shade.shadow2);
        LerpFill(ref row, stops[0], stops[1], shade.shadow2, shade.shadow1);
        LerpFill(ref row, stops[1], stops[2], shade.shadow1, shade.baseShade);
        LerpFill(ref row, stops[2], stops[3], shade.baseShade, shade.highlight);
        LerpFill(ref row, stops[3], 256, shade.highlight, Color.white);
        return row;
    }

    static void LerpFill(ref Color32[] array, int fromIndex, int toIndex, Color32 from, Color32 to) {
        for (int i = fromIndex; i < toIndex; ++i) {
            // t runs from 0 up to (n-1)/n and never reaches 1, so the end color first appears at
            // the next segment's start; for 140 to 164, index 163 gets t = 23/24. If both indices
            // are equal the loop does not run, so there is no division by zero.
            float t = (float) (i - fromIndex) / (toIndex - fromIndex);
            array[i] = Color32.Lerp(from, to, t);
        }
    }

    /// <summary>
    /// The row must hold at least 256 colors; every texture row is the same, and the texture has no
    /// mipmaps.
    /// </summary>
    public static Texture2D ToTexture(Color32[] row, int height) {
        var pixels = new Color32[256*height];
        for (int y = 0; y < height; ++y) {
            int rowStart = 256 * y;
            for (int x = 0; x < 256; ++x)
                pixels[rowStart + x] = row[x];
        }

        var tex = new Texture2D(256, height, TextureFormat.RGBA32, false);
        tex.SetPixels32(pixels);
        tex.Apply();
        return tex;
    }
}
