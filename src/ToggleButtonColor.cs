/*
 * Toggle button for a colour shade. It paints its child Images with the shade's colours, shows
 * selection by tinting the border, and carries no catalog item.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ToggleButtonColor : ToggleButton
{
    public Image border;
    
    Image[] colorBlocks;

    void Awake()
    {
        colorBlocks = gameObject.GetComponentsBelow<Image>();
    }

    public void Init(string id, Shade shade)
    {
        InitBase(id, id, 0, true);
        for (var i = 0; i < 4; i++)
        {
            // Init writes four blocks, so Awake must have found at least four Images and the shade
            // array must hold at least four colours.
            colorBlocks[i].color = shade.array[i];
        }
    }

    private static readonly Color selected = "BB3535".ToColor32();
    private static readonly Color unselected = "FFFFFF".ToColor32();

    public override void SetSelected(bool isSelected)
    {
        border.color = isSelected ? selected : unselected;
    }

    public override CatalogItem? Item
    {
        // Always null, so the group passes a null item to CharacterUI for colour buttons.
        get { return null; }
    }
}
