/*
 * Cycles a selection through four beard slots. Each change points the arrow at the slot's bone and
 * sets the toggle group to the outfit's beard there; SetBeard writes into the selected slot.
 */
using UnityEngine;

public class BeardSelection : MonoBehaviour {
  public ToggleButtonGroup beardGroup;
  public OutfitSelection outfitSelection;
  public BoneFollower selectionArrow;
  public ArrowBounce arrowAnimation;

  int _selected;

  int Selected {
    get { return _selected; }
    set {
      _selected = value;
      beardGroup.SetValue(outfitSelection.Outfit.beard[_selected]);
      selectionArrow.boneName = Outfits.Beards.Slots[_selected];
      // The cached bone is cleared together with the new boneName.
      selectionArrow.bone = null;
    }
  }

  public void SetBeard(string beard) {
    outfitSelection.SetBeard(Selected, beard);
  }

  public void SelectionUp() {
    // Wraps 0 to 3, so the four slots cycle; moving up shakes with -1 and down with +1.
    Selected = Selected == 0 ? 3 : Selected - 1;
    arrowAnimation.ShakeIt(-1);
  }

  public void SelectionDown() {
    Selected = Selected == 3 ? 0 :Selected + 1;
    arrowAnimation.ShakeIt(1);
  }

  public void Show() {
    selectionArrow.gameObject.SetActive(true);
  }

  public void Hide() {
    selectionArrow.gameObject.SetActive(false);
  }
}
