/*
 * Toggle button for a catalog item. Awake finds an optional "Coin" image and a required "Text"
 * child. Init stores the item, derives the button id, sets the label and removes the coin icon
 * when the item is free.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ToggleButtonItem : ToggleButton
{
    Text text;

    void Awake()
    {
        var coinT = transform.FindChild("Coin");
        if (coinT != null)
        {
            coin = coinT.GetComponent<Image>();
        }
        text = transform.FindChild("Text").GetComponent<Text>();
    }

    public void Init(CatalogItem item, bool owned)
    {
        this.item = item;
        var colored = item.colors != null;

        // Items that have colours get an "R" suffix, so id "hat" becomes "hatR".
        var id = item.itemId + (colored ? "R" : string.Empty);

        InitBase(id, item.displayName, item.cost, owned);
        text.text = item.displayName;
        if (Free && coin != null)
        {
            // This destroys only the Image component, not its GameObject.
            Destroy(coin);
        }
    }

    CatalogItem? item;

    public override CatalogItem? Item
    {
        get { return item; }
    }
}
