using System.Globalization;
using UnityEngine;

public static class ColorUtils {

    /// <summary>
    /// "RRGGBB" or "RRGGBBAA" in hex; without alpha the colour is opaque. "BB3535" gives
    /// (187, 53, 53, 255).
    /// </summary>
    public static Color32 ToColor32(this string hex) {
        byte Channel(int i) => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
        return new Color32(Channel(0), Channel(1), Channel(2), hex.Length >= 8 ? Channel(3) : (byte) 255);
    }

    public static Color WithAlpha(this Color color, float alpha) {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// A new texture where each pixel's grey level (its red channel) picks the gradient entry, and
    /// keeps its alpha. The gradient has 256 entries (see GradientGenerator).
    /// </summary>
    public static Texture2D Colorize(Texture2D texture, Color32[] gradient) {
        var pixels = texture.GetPixels32();
        for (var i = 0; i < pixels.Length; i++) {
            pixels[i] = Shade(pixels[i], gradient);
        }
        return ToTexture(texture, pixels);
    }

    /// <summary>
    /// As Colorize, with a mask (stretched over the texture) choosing the gradient per pixel: red
    /// marks skin, green marks hair; other pixels stay as they are.
    /// </summary>
    public static Texture2D Colorize2(Texture2D texture, Texture2D mask, Color32[] skinGradient, Color32[] hairGradient) {
        var pixels = texture.GetPixels32();
        var maskPixels = mask.GetPixels32();
        int w = texture.width, h = texture.height;
        for (var y = 0; y < h; y++) {
            for (var x = 0; x < w; x++) {
                var m = maskPixels[(y * mask.height / h) * mask.width + x * mask.width / w];
                var i = y * w + x;
                if (m.r > 127) {
                    pixels[i] = Shade(pixels[i], skinGradient);
                } else if (m.g > 127) {
                    pixels[i] = Shade(pixels[i], hairGradient);
                }
            }
        }
        return ToTexture(texture, pixels);
    }

    static Color32 Shade(Color32 pixel, Color32[] gradient) {
        var c = gradient[pixel.r];
        c.a = pixel.a;
        return c;
    }

    static Texture2D ToTexture(Texture2D like, Color32[] pixels) {
        var tex = new Texture2D(like.width, like.height, TextureFormat.RGBA32, false);
        tex.SetPixels32(pixels);
        tex.Apply();
        return tex;
    }
}
