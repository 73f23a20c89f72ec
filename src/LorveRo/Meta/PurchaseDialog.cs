/*
 * Confirms and performs the purchase of the outfit items in the character's cart. On enable it
 * waits for the cart, the owned items and the coin balance, then shows the cost of the unowned
 * items. Accept is enabled only if the balance covers that cost. Accept runs the PlayFab start,
 * pay and confirm calls in sequence. On success it saves the outfit, updates local inventory with
 * the price PlayFab charged and returns to the main menu; on any failure it shows a connection
 * error.
 */
using System;
using System.Linq;
using Meta;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Utils;

namespace LorveRo.Meta {

    public class PurchaseDialog : MonoBehaviour {
        public string purchaseMessage = "Purchase outfit?";
        public string insufficientFundsMessage = "Sorry, not enough Buff Coins.";

        public CharacterUI characterUi;
        public Spinner spinner;
        public Button cancel;
        public Button accept;
        public Text costDisplay;
        public Text messageDisplay;

        /// <summary>
        /// Shown to the player and checked against coins; actualCost is the server's price and is
        /// what the local inventory is charged.
        /// </summary>
        private int expectedCost;
        private int actualCost;
        /// <summary>
        /// Set by GotoReady and read by GotoSubmit, which holds because Accept stays
        /// non-interactable until GotoReady has run.
        /// </summary>
        private System.Collections.Generic.IEnumerable<CatalogItem> purchaseItems;

        private void Awake() {
            cancel.onClick.AddListener(GotoCancel);
            accept.onClick.AddListener(GotoSubmit);
        }

        private void OnEnable() {
            GotoLoad();

            var app = AppCon.Instance;
            // Zip pairs the nth values of the three streams and First takes the first triple, so
            // loading waits until each stream has produced a value; past 10 seconds the Timeout
            // error is logged.
            characterUi.cart.Items
                    .Zip(app.InventoryBroker.OwnedItems,
                         app.InventoryBroker.BuffCoins,
                         (a, b, c) => Tuple.Create(a, b, c))
                    .First()
                    .Timeout(System.TimeSpan.FromSeconds(10))
                    .DoOnError(e => {
                        Debug.Log("PurchaseDialog failed to load.\n" + e);
                    })
                    .Subscribe(t => GotoReady(t.Item1, t.Item2, t.Item3))
                    .AddTo(this);
        }

        private void SetSpin(bool spin) {
            // Spinner and buttons are shown alternately, so neither button can be pressed while a
            // load or purchase is in progress.
            spinner.gameObject.SetActive(spin);
            accept.gameObject.SetActive(!spin);
            cancel.gameObject.SetActive(!spin);
        }

        private void GotoLoad() {
            accept.interactable = false;
            messageDisplay.text = StringUtils.PipeBreak(purchaseMessage);
            SetSpin(true);
        }

        private void GotoReady(Assets.Scripts.Utils.IImmutableList<CatalogItem> items, System.Collections.Generic.HashSet<string> owned, int coins) {
            // Skips items already owned and drops repeats under default equality.
            purchaseItems = items.Where(i => !owned.Contains(i.itemId)).Distinct().ToList();
            expectedCost = purchaseItems.Sum(i => i.cost);
            costDisplay.text = expectedCost.ToString();

            // Example: cart A (50) and B (30), owned {B}, coins 40: only A remains, 50 exceeds 40,
            // so the insufficient-funds text shows and Accept stays disabled from GotoLoad.
            if(coins >= 0 && expectedCost >= 0 && expectedCost <= coins) {
                accept.interactable = true;
            } else {
                messageDisplay.text = StringUtils.PipeBreak(insufficientFundsMessage);
            }

            SetSpin(false);
        }

        private void GotoSubmit() {
            SetSpin(true);

            // Each ContinueWith starts the next call only after the previous one emits: player id,
            // then StartPurchase with quantity 1 per item, then payment, then confirmation.
            var purchase = PlayFabInit.PlayFabId
                .ContinueWith(id => PlayFabUtils.Call(PlayFabClientAPI.StartPurchase, new StartPurchaseRequest {
                    Items = purchaseItems.Select(i => new ItemPurchaseRequest
                    {
                        ItemId = i.itemId,
                        Quantity = 1
                    }).ToList()
                }))
                .ContinueWith(purchase => {
                    // Pays with the option whose currency code is "BC", passing its provider to
                    // PayForPurchase.
                    var option = purchase.PaymentOptions.Find(opt => opt.Currency == "BC");
                    return PlayFabUtils.Call(PlayFabClientAPI.PayForPurchase, new PayForPurchaseRequest {
                        OrderId = purchase.OrderId,
                        ProviderName = option.ProviderName,
                        Currency = option.Currency
                    });
                })
                .ContinueWith(payment => {
                    // The price PlayFab reports for the order is kept for GotoPurchaseComplete,
                    // which charges it locally instead of expectedCost.
                    actualCost = (int)payment.PurchasePrice;
                    var confirmPurchase = PlayFabUtils.Call(PlayFabClientAPI.ConfirmPurchase, new ConfirmPurchaseRequest {
                        OrderId = payment.OrderId
                    });

                    // A PlayFabException on confirmation is retried up to 30 times, one second
                    // apart; other errors, or running out of retries, reach the error handler
                    // below.
                    return confirmPurchase.OnErrorRetry((PlayFabException e) => {
                    }, 30, System.TimeSpan.FromSeconds(1));
                });

            purchase.Subscribe(r => GotoPurchaseComplete(),
                               e => {
                                    Debug.Log("Purchase failed.\n" + e);
                                    GotoError(CharacterErrorDialog.Message.Connection);
                                }).AddTo(this);
        }

        private void GotoError(CharacterErrorDialog.Message message) {
            characterUi.CloseDialog(true);
            characterUi.GotoError(message, true, true);
        }

        private void GotoCancel() {
            characterUi.CloseDialog(false);
        }

        private void GotoPurchaseComplete() {
            characterUi.SaveOutfit();
            var app = AppCon.Instance;
            app.InventoryBroker.Purchased(actualCost, purchaseItems);
            app.Scenes.Enter(Scene.MainMenu);
        }
    }
}
