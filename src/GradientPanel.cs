/*
 * Recolors a base texture through a mask using a skin gradient and a hair gradient, each picked by
 * a slider. Any slider change calls Apply, and Apply also runs once at Start. UpdateGradient must
 * run before Colorize because Colorize reads the gradient fields it fills. Each pass makes new
 * textures and destroys the ones from the pass before.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class GradientPanel : MonoBehaviour
{
    public Slider hairTonesSlider;
    public Slider skinTonesSlider;

    public RawImage image;
    public Texture2D baseTexture;
    public Texture2D maskTexture;

    public RawImage skinGradientPreview;
    public RawImage hairGradientPreview;
    private Color32[] skinGradient;
    private Color32[] hairGradient;
    private Texture2D colorizedTexture;

    void Start()
    {
        hairTonesSlider.onValueChanged.AddListener(_ => Apply());
        skinTonesSlider.onValueChanged.AddListener(_ => Apply());

        Apply();
    }

    public void Apply()
    {
        UpdateGradient();
        Colorize();
    }

    public void UpdateGradient()
    {
        // After the first Apply the previews hold textures made here, so the old ones go.
        if (colorizedTexture != null)
        {
            Destroy(hairGradientPreview.texture);
            Destroy(skinGradientPreview.texture);
        }
        // The slider value is cast to int, so 2.7 becomes index 2. The slider's range must stay
        // inside the bounds of the shade array.
        var hair = Outfits.HairShades[(int)hairTonesSlider.value];
        hairGradient = GradientGenerator.GenerateHairGradient(hair);
        hairGradientPreview.texture = GradientGenerator.ToTexture(hairGradient, 64);

        var skin = Outfits.SkinShades[(int)skinTonesSlider.value];
        skinGradient = GradientGenerator.GenerateSkinGradient(skin);
        skinGradientPreview.texture = GradientGenerator.ToTexture(skinGradient, 64);
    }

    public void Colorize()
    {
        if (colorizedTexture != null)
        {
            // The old texture is destroyed before it is replaced, so repeated slider moves do not
            // pile up textures.
            Destroy(colorizedTexture);
        }
        colorizedTexture = ColorUtils.Colorize2(baseTexture, maskTexture, skinGradient, hairGradient);
        image.texture = colorizedTexture;
    }

    public static void DebugExportToFile(Texture2D texture, string name)
    {
        // Writes the PNG one folder above Application.dataPath, named after the name argument.
        File.WriteAllBytes(Application.dataPath + "/../" + name + ".png", texture.EncodeToPNG());
    }
}
