/*
 * Radio-style group of ToggleButtons. Init collects every child button, inactive ones included,
 * and registers itself with each. A click notifies CharacterUI, moves the single selection and
 * then raises onClick with the button's value. SetValue changes the selection only, with no
 * CharacterUI call and no event. buttons stays null until Init runs, so Init must come first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleButtonGroup : MonoBehaviour
{
    ToggleButton selected;

    public CharacterUI characterUi;
    ToggleButton[] buttons;

    [SerializeField]
    private GroupClickedEvent m_OnClick = new GroupClickedEvent();

    public string Value
    {
        get
        {
            // Returns an empty string while nothing is selected.
            return selected != null ? selected.value : string.Empty;
        }
    }

    public GroupClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }

    public void Init(CharacterUI characterUi)
    {
        this.characterUi = characterUi;
        buttons = GetComponentsInChildren<ToggleButton>(true);
        foreach (var button in buttons)
        {
            button.Init(this);
        }
    }

    private ToggleButton FindByValue(string value)
    {
        foreach (var button in buttons)
        {
            // If several buttons share a value, the first one found wins.
            if (button.value == value)
            {
                return button;
            }
        }
        return null;
    }

    public void SetValue(string value)
    {
        var button = FindByValue(value);
        // An unknown value leaves the current selection unchanged.
        if (button)
        {
            UpdateSelection(button);
        }
    }

    public void Clicked(ToggleButton button)
    {
        // SelectItem gets the previous item, if any, before the selection moves; listeners then get
        // the new value.
        characterUi.SelectItem(selected != null ? selected.Item : null, button.Item, button);
        UpdateSelection(button);
        m_OnClick.Invoke(button.value);
    }

    [System.Serializable]
    public class GroupClickedEvent : UnityEvent<string>
    {

    }

    void UpdateSelection(ToggleButton button)
    {
        // Clearing every button before marking one keeps exactly one button selected.
        foreach (var b in buttons)
        {
            b.SetSelected(false);
        }
        button.SetSelected(true);
        selected = button;
    }
}
