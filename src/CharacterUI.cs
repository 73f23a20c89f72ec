/*
 * Sets up the character customization screen and keeps its cart in step with what the player
 * picks. Start waits for the first combined value of settings, catalog and owned items, builds
 * toggle buttons for axe, beard and hat items and for skin and hair shades, then selects the saved
 * outfit and fills the cart with its catalog items. SelectItem changes the cart and publishes a
 * CartUpdate carrying the totals before and after the change. GotoAcceptOutfit opens the purchase
 * dialog when the cart costs something; otherwise it saves the outfit and returns to the main
 * menu. The dialog shade blocks input while data loads, while a color change runs and while a
 * dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Meta;
using Assets.Scripts.Utils;
using LorveRo.Meta;
using Meta;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class CharacterUI : MonoBehaviour {

    public Transform canvas;
    public OutfitSelection outfitSelection;
    public CoinCascade coinCascade;
    public Cart<CatalogItem> cart;
    public Subject<CartUpdate> cartUpdate;
    public ToggleButtonGroup genderGroup, skinGroup, hairGroup, hatGroup, outfitColorGroup, axeGroup, beardGroup;
    public Meta.Character.CartTotalUI cartTotalUi;
    public GameObject dialogShade;
    public PurchaseDialog purchaseDialog;
    public CharacterErrorDialog errorDialog;
    public ItemDescription description;
    public AddButtonSound addButtonSound;

    /// <summary>
    /// The cart and subject are created in Awake because Awake runs before any Start, so components
    /// that subscribe to them in their own Start find them ready; AddTo ties the cart's lifetime to
    /// this component.
    /// </summary>
    void Awake() {
        cartUpdate = new Subject<CartUpdate>();
        cart = new Cart<CatalogItem>().AddTo(this);
        purchaseDialog.gameObject.SetActive(false);
        errorDialog.gameObject.SetActive(false);
    }

    void Start() {
        // The shade stays up until the data arrives; it is lowered at the end of the success path
        // and left up on the error path, which passes shadeAlreadyUp.
        dialogShade.SetActive(true);
        var app = AppCon.Instance;
        {
            // First keeps only the first combined tuple, and if none arrives within 5 seconds the
            // error handler runs with stayHere: false.
            UniRxUtils.Tuple(app.SettingsBroker.Current, app.CatalogBroker.CatalogInfo, app.InventoryBroker.OwnedItems)
                .First()
                .Timeout(TimeSpan.FromSeconds(5))
                .Subscribe(
                    _ => {
                        var settings = _.Item1;
                        var catalogInfo = _.Item2;
                        var ownedItems = _.Item3;
                        foreach (var item in catalogInfo.items) {
                            var owned = ownedItems.Contains(item.itemId);
                            AddToUi(item, owned);
                        }
                        // Both shade loops start at index 1, so entry 0 of each shade table never
                        // gets a button; each button's id is its index as a string, such as "3".
                        for (var s = 1; s < Outfits.SkinShades.Length; ++s)
                            AddToUi(skinGroup, s.ToString(), Outfits.SkinShades[s]);
                        for (var h = 1; h < Outfits.HairShades.Length; ++h)
                            AddToUi(hairGroup, h.ToString(), Outfits.HairShades[h]);
                        // Groups are initialized only after every button has been added, and
                        // inactive groups are included so hidden tabs are ready too.
                        GetComponentsInChildren<ToggleButtonGroup>(includeInactive: true).ForEach(g => g.Init(this));

                        var outfit = settings.outfit;
                        genderGroup.SetValue(outfit.gender.ToString());
                        skinGroup.SetValue(outfit.skin.ToString());
                        hairGroup.SetValue(outfit.hair.ToString());
                        // The hat group is keyed by the Red variant of the saved hat id.
                        hatGroup.SetValue(Outfits.Hats.WithColor(outfit.hat, OutfitColor.Red));
                        outfitColorGroup.SetValue(outfit.outfitColor.ToString());
                        axeGroup.SetValue(outfit.axe);
                        // The beard group is keyed by the first beard piece; the list below reads
                        // beard[0] to beard[3], so the saved beard must have at least four
                        // entries.
                        beardGroup.SetValue(outfit.beard[0]);
                        // Each id is looked up in the catalog and the results are flattened into
                        // the list the cart is set to.
                        var toAdd = new List<string>() {
                            outfit.hat, outfit.axe, outfit.beard[0], outfit.beard[1], outfit.beard[2], outfit.beard[3]}
                            .Select(id => catalogInfo.items.FindMaybe(i => i.itemId == id))
                            .FlattenToList();
                        cart.Set(toAdd);

                        addButtonSound.AddToAllChildren();
                        outfitSelection.OnSetColorStart += () => dialogShade.SetActive(true);
                        outfitSelection.OnSetColorComplete += () => dialogShade.SetActive(false);
                        dialogShade.SetActive(false);
                    },
                    ex => GotoError(CharacterErrorDialog.Message.Generic, stayHere: false, shadeAlreadyUp: true))
                .AddTo(this);
        }
    }

    public void ClearDescription() => description.Clear();

    /// <summary>
    /// Total is computed from the cart against owned items, so a cart holding only owned or free
    /// items totals 0 and skips the purchase dialog.
    /// </summary>
    public void GotoAcceptOutfit() {
        dialogShade.SetActive(true);
        var total = CatalogItem.ComputeTotal(cart.Items.Value, AppCon.Instance.InventoryBroker.OwnedItems.Value);
        if (total > 0) {
            purchaseDialog.gameObject.SetActive(true);
        }
        else {
            SaveOutfit();
            AppCon.Instance.Scenes.Enter(Scene.MainMenu);
        }
    }

    /// <summary>
    /// Pass shadeAlreadyUp when the shade is already showing, as during loading.
    /// </summary>
    public void GotoError(CharacterErrorDialog.Message message, bool stayHere = true, bool shadeAlreadyUp = false) {
        if (!shadeAlreadyUp) {
            dialogShade.SetActive(true);
        }
        errorDialog.ErrorMessage = message;
        errorDialog.stayHere = stayHere;
        errorDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides every child of the shade, which is where the dialogs live; leaveShadeUp keeps input
    /// blocked when another dialog follows.
    /// </summary>
    public void CloseDialog(bool leaveShadeUp = false) {
        foreach (Transform t in dialogShade.transform) {
            t.gameObject.SetActive(false);
        }
        if (!leaveShadeUp) {
            dialogShade.SetActive(false);
        }
    }

    public void SaveOutfit() {
        var broker = AppCon.Instance.SettingsBroker;
        var current = broker.Current.Value;
        // The new settings come from the current settings with only the outfit replaced by the
        // selection's outfit.
        var newSettings = current.Transform(_ => _.SetOutfit(outfitSelection.Outfit));
        broker.Save(newSettings);
    }

    private void AddToUi(CatalogItem item, bool owned) {
        ToggleButtonGroup group;
        switch (item.itemClass) {
        case "axe": group = axeGroup; break;
        case "beard": group = beardGroup; break;
        case "hat": group = hatGroup; break;
        // Items of any other class get no button.
        default: return;
        }
        var go = Instantiate(Prefabs.ToggleButtonItem);
        var toggle = go.GetComponent<ToggleButtonItem>();
        toggle.Init(item, owned);
        // Buttons go under the group's child named "ButtonGroup".
        go.transform.SetParent(group.transform.Find("ButtonGroup"));
        // SetParent keeps the world scale by default, which changes the local scale under a scaled
        // canvas, so it is reset to one.
        go.transform.localScale = Vector3.one;
    }

    private void AddToUi(ToggleButtonGroup group, string id, Shade shade) {
        var go = Instantiate(Prefabs.ToggleButtonColor);
        var toggle = go.GetComponent<ToggleButtonColor>();
        toggle.Init(id, shade);
        go.transform.SetParent(group.transform.Find("ButtonGroup"));
        go.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// Remove runs before add so that swapping one item for another in the same slot is a single
    /// update. For example, if the removed item costs 10, the added one costs 25 and neither is
    /// owned, prevValue and nextValue differ by 15.
    /// </summary>
    public void SelectItem(CatalogItem? remove, CatalogItem? add, ToggleButton button) {
        var ownedItems = AppCon.Instance.InventoryBroker.OwnedItems.Value;
        var prevValue = CatalogItem.ComputeTotal(cart.Items.Value, ownedItems);
        if (remove != null) {
            cart.Remove(remove.Value);
        }
        if (add != null) {
            cart.Add(add.Value);
        }
        var nextValue = CatalogItem.ComputeTotal(cart.Items.Value, ownedItems);
        cartUpdate.OnNext(new CartUpdate() { remove = remove, add = add, button = button, prevValue = prevValue, nextValue = nextValue });
    }

}
