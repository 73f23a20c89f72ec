/*
 * Shows the name, description and cost of the item most recently added to the cart, fading between
 * items. Each SetItem or Clear kills a running sequence and starts a new one, so only the latest
 * request finishes. Clear fades out first and then empties the fields.
 */
using System.Linq;
using DG.Tweening;
using Meta;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ItemDescription : MonoBehaviour {
    public CharacterUI characterUI;
    public CanvasGroup descriptionGroup;
    public Text itemName;
    public Text descriptionText;
    public Image coin;
    public Text cost;
    /// <summary>
    /// The current tween sequence, replaced on every SetItem and Clear.
    /// </summary>
    Sequence anim;
    readonly object lockObject = new object();

    void Awake() {
        lock (lockObject) {
            descriptionGroup.alpha = 0;
            ClearFields();
            anim = DG.Tweening.DOTween.Sequence();
        }
    }

    void Start() {
        // Only the first item of each addition is shown.
        characterUI.cart.Added.Subscribe(items => SetItem(items.First())).AddTo(this);
    }

    void SetItem(CatalogItem item) {
        lock (lockObject) {
            bool wasPlaying = false;
            if (anim.IsPlaying()) {
                anim.Kill();
                wasPlaying = true;
            }
            // An empty name means nothing is showing, so with no running animation the fade-out is
            // skipped and the new text fades straight in.
            bool wasSet = itemName.text != string.Empty;

            anim = DG.Tweening.DOTween.Sequence();
            if (wasPlaying || wasSet) {
                anim.Append(descriptionGroup.DOFade(0, 0.1f));
            }
            anim.AppendCallback(() => {
                    itemName.text = item.displayName;
                    cost.text = item.cost.ToString();
                    // The coin icon and cost are hidden when the item costs 0 or is already owned.
                    bool isFree = item.cost == 0;
                    if (!isFree) {
                        var owned = Meta.AppCon.Instance.InventoryBroker.OwnedItems.Value;
                        isFree |= owned.Contains(item.itemId);
                    }
                    coin.gameObject.SetActive(!isFree);
                    cost.gameObject.SetActive(!isFree);
                    descriptionText.text = item.description;
                })
                .Append(descriptionGroup.DOFade(1, 0.3f));
        }
    }

    public void Clear() {
        lock (lockObject) {
            if (anim.IsPlaying()) {
                anim.Kill();
            }
            // The fields are cleared only after the fade-out, so the text never disappears while
            // it is still visible.
            anim = DG.Tweening.DOTween.Sequence()
                .Append(descriptionGroup.DOFade(0, 0.1f))
                .AppendCallback(ClearFields);
        }
    }

    void ClearFields() {
        itemName.text = string.Empty;
        descriptionText.text = string.Empty;
        cost.text = string.Empty;
        coin.gameObject.SetActive(false);
        cost.gameObject.SetActive(false);
    }
}
