/*
 * Dresses a Spine-animated character from an Outfit. Assigning Outfit stores a copy and applies
 * gender skin, hat, outfit color, axe, beard and hair and skin colors to the skeleton. Hair and
 * skin colors are applied by building recolored copies of each original material from gradients
 * and a mask texture. The copies are swapped onto the mesh a frame later, with start and complete
 * events around the swap. Start loads the outfit from current settings; instanced materials and
 * their textures are destroyed before each recolor and on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Meta;
using UnityEngine;
using Spine.Unity;

[RequireComponent(typeof(SkeletonAnimation))]
[RequireComponent(typeof(MeshRenderer))]
public class OutfitSelection : MonoBehaviour {
    public event System.Action OnSetColorStart;
    public event System.Action OnSetColorComplete;

    public Texture2D lumberjackMaskTexture;

    private SkeletonAnimation anim;
    private MeshRenderer mesh;
    private Outfit outfit;
    /// <summary>
    /// One entry per distinct material name, used as the recoloring source; matNames keeps every
    /// slot in mesh order, duplicates included, so the material array can be rebuilt slot for slot.
    /// </summary>
    private Dictionary<string, Material> origMats;
    private Dictionary<string, Material> colrMats;
    private List<string> matNames;

    public Outfit Outfit {
        get { return outfit; }
        set {
            // SetHat reads outfit.outfitColor, which already holds the new color from the copy;
            // SetOutfitColor then re-applies hat and skin with the copied gender and color.
            outfit = value.Copy();
            SetGender(outfit.gender);
            SetHat(outfit.hat);
            SetOutfitColor(outfit.outfitColor);
            SetAxe(outfit.axe);
            SetBeard(outfit.beard);
            SetColor(outfit.hair, outfit.skin);
        }
    }

    private void Awake() {
        // A random default gives the fields an outfit before Start loads the saved one.
        outfit = Outfits.Random();
        anim = GetComponent<SkeletonAnimation>();
        mesh = GetComponent<MeshRenderer>();
        origMats = new Dictionary<string, Material>();
        colrMats = new Dictionary<string, Material>();
        matNames = new List<string>();

        foreach( Material mat in mesh.sharedMaterials ) {
            if( !origMats.ContainsKey(mat.name) ) {
                origMats.Add(mat.name, mat);
            }
            matNames.Add(mat.name);
        }
    }

    private void Start() {
        var settings = AppCon.Instance.SettingsBroker.Current.Value;
        StartCoroutine(LoadOutfit(settings.outfit));
    }

    private void OnDestroy() {
        DestroyMaterials();
    }

    private IEnumerator LoadOutfit(Outfit outfit) {
        // The character sits 1000 units away along its local x axis until the end of the frame
        // while the outfit is applied, then moves back.
        transform.Translate(-1000,0,0, Space.Self);
        yield return new WaitForEndOfFrame();
        Outfit = outfit;
        transform.Translate(1000,0,0, Space.Self);
    }

    public void SetGender(string gender) {
        // Enum.Parse throws on a name that is not a Gender member.
        SetGender((Gender) System.Enum.Parse(typeof(Gender), gender));
    }

    public void SetGender(Gender gender) {
        outfit.gender = gender;
        // The skin name depends on both gender and color, e.g. Male and Red give "MaleRedSkin".
        anim.skeleton.SetSkin(Outfits.Skins.For(outfit.gender, outfit.outfitColor));
    }

    public void SetHat(string hat) {
        var coloredHat = Outfits.Hats.WithColor(hat, outfit.outfitColor);
        outfit.hat = coloredHat;
        anim.skeleton.SetAttachment(Outfits.Hats.Slot, coloredHat);
    }

    public void SetOutfitColor(string outfitColor) {
        SetOutfitColor((OutfitColor) System.Enum.Parse(typeof(OutfitColor), outfitColor));
    }
    
    public void SetOutfitColor(OutfitColor outfitColor) {
        outfit.outfitColor = outfitColor;
        // Hat and skin names both carry the color, so both are re-applied when it changes.
        outfit.hat = Outfits.Hats.WithColor(outfit.hat, outfitColor);
        anim.skeleton.SetAttachment(Outfits.Hats.Slot, outfit.hat);
        anim.skeleton.SetSkin(Outfits.Skins.For(outfit.gender, outfit.outfitColor));
    }

    public void SetAxe(string axe) {
        outfit.axe = axe;
        anim.skeleton.SetAttachment(Outfits.Axes.Slot, axe);
    }

    public void SetSkinColor(string skin) {
        // int.Parse throws on non-numeric text.
        SetColor(outfit.hair, int.Parse(skin));
    }

    public void SetHairColor(string hair) {
        SetColor(int.Parse(hair), outfit.skin);
    }

    public void SetColor(int hair, int skin) {
        // The start event fires now, and the complete event fires only after DoUpdateMaterials has
        // swapped materials, at least one frame later.
        if( OnSetColorStart != null )
            OnSetColorStart();

        outfit.hair = hair;
        outfit.skin = skin;
        // Frees the previous recolored set first; otherwise colrMats.Add would throw on the
        // repeated keys.
        DestroyMaterials();
        var skinGradient = GradientGenerator.GenerateSkinGradient(outfit.SkinShade());
        var hairGradient = GradientGenerator.GenerateHairGradient(outfit.HairShade());
        foreach( var pair in origMats ) {
            var origMat = pair.Value;
            // The colorized texture becomes the instanced material's main texture, which
            // DestroyMaterials later destroys along with it.
            var tex = ColorUtils.Colorize2((origMat.mainTexture as Texture2D), 
                lumberjackMaskTexture, skinGradient, hairGradient);
            var instMat = UnityEngine.Object.Instantiate(origMat);
            instMat.mainTexture = tex;
            colrMats.Add(pair.Key, instMat);
        }
        UpdateMaterials();
    }

    public void UpdateMaterials() {
        StartCoroutine(DoUpdateMaterials());
    }

    private IEnumerator DoUpdateMaterials() {
        yield return null;
        yield return new WaitForEndOfFrame();
        // Maps each slot name to its recolored copy, keeping the original slot order.
        mesh.materials = matNames.Select(n => colrMats[n]).ToArray();
        if( OnSetColorComplete != null )
            OnSetColorComplete();
    }

    public void DestroyMaterials() {
        foreach( var instMat in colrMats.Values ) {
            UnityEngine.Object.Destroy(instMat.mainTexture);
            UnityEngine.Object.Destroy(instMat);
        }
        colrMats.Clear();
    }

    public void SetBeard(string[] beard) {
        // The array needs at least four entries, one per beard segment in Outfits.Beards.Slots.
        for( int i = 0; i < 4; i++ ) {
            SetBeard(i, beard[i]);
        }
    }

    public void SetBeard(int i, string beard) {
        outfit.beard[i] = beard;
        anim.skeleton.SetAttachment(Outfits.Beards.Slots[i], beard);
    }

    public void SetBeard(string beard) {
        // Puts the same attachment in all four segments.
        for( int i = 0; i < 4; i++ ) {
            SetBeard(i, beard);
        }
    }
}
