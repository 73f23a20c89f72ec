/*
 * Shows the coin balance in this object's Text, updating on the main thread whenever the
 * inventory's BuffCoins value changes.
 */
using Meta;
using UniRx;
using UnityEngine.UI;

namespace LorveRo.Meta {
    public class CoinInventoryUI : UnityEngine.MonoBehaviour {
        Text text;

        void Awake() => text = GetComponent<Text>();

        void Start() =>
            AppCon.Instance.InventoryBroker.BuffCoins
                .ObserveOnMainThread()
                .Subscribe(SetCoins)
                .AddTo(this);

        void SetCoins(int coins) => text.text = coins.ToString();
    }
}
