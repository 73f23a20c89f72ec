using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One choice of a ToggleButtonGroup. Plain ones (gender, outfit colour) get their value in the
/// scene; ToggleButtonItem and ToggleButtonColor fill theirs with InitBase.
/// </summary>
[RequireComponent(typeof(Button))]
public class ToggleButton : MonoBehaviour
{
    public string value;
    /// <summary> The coin icon of a priced item, if any. </summary>
    public Image coin;

    int cost;
    bool owned;

    /// <summary> Costs nothing, or is owned already. </summary>
    public bool Free
    {
        get { return cost == 0 || owned; }
    }

    /// <summary> The object is named after displayName, so it can be found by it. </summary>
    public void InitBase(string value, string displayName, int cost, bool owned)
    {
        this.value = value;
        gameObject.name = displayName;
        this.cost = cost;
        this.owned = owned;
    }

    public void Init(ToggleButtonGroup group)
    {
        GetComponent<Button>().onClick.AddListener(() => group.Clicked(this));
    }

    private static readonly Color selectedColor = "BB3535".ToColor32();
    private static readonly Color unselectedColor = "FFFFFF".ToColor32();

    /// <summary> Plain buttons tint their own Image. </summary>
    public virtual void SetSelected(bool isSelected)
    {
        var image = GetComponent<Image>();
        if (image != null)
        {
            image.color = isSelected ? selectedColor : unselectedColor;
        }
    }

    /// <summary> The catalog item this button stands for; plain buttons have none. </summary>
    public virtual CatalogItem? Item
    {
        get { return null; }
    }
}
