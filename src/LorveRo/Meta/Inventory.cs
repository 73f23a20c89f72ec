/*
 * Holds the player's coin balance and owned item ids as read-only reactive properties backed by
 * algebraic observables. Awake must run before TryLoad. TryLoad loads from PlayFab, falls back to
 * disk and then to an empty default, and its observable emits once the first inventory is set.
 * TryLoad also starts throttled saves to disk and awards coins from game-over and ad events.
 * Earned coins go to the server first; purchases change only local state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Meta;
using Assets.Scripts.Utils;
using Meta;
using UniRx;

namespace LorveRo.Meta {
    public class Inventory : UnityEngine.MonoBehaviour {
        /// <summary>
        /// The inventory file, stored under the path "/inventory.dat".
        /// </summary>
        DiskPersistence<InventoryInfo> disk;
        public ReadOnlyReactiveProperty<int> BuffCoins { get; private set; }
        public ReadOnlyReactiveProperty<HashSet<string>> OwnedItems { get; private set; }
        IObservable<InventoryInfo> UpdateInventory;

        AlgebraicObservable<int> BuffCoinsAlg;
        AlgebraicObservable<HashSet<string>> OwnedItemsAlg;
        bool showCoinErrorMessage = true;

        public void Awake() {
            disk = new DiskPersistence<InventoryInfo>("/inventory.dat");
            BuffCoinsAlg = AlgebraicObservable.ForInt(initialValue: 0).AddTo(this);
            BuffCoins = BuffCoinsAlg.Value.ToReadOnlyReactiveProperty();
            OwnedItemsAlg = AlgebraicObservable.ForSet<string>().AddTo(this);
            OwnedItems = OwnedItemsAlg.Value.ToReadOnlyReactiveProperty();
            // Emits a fresh InventoryInfo whenever either the coins or the item set changes.
            UpdateInventory = BuffCoins.CombineLatest(OwnedItems, (c, i) => new InventoryInfo(c, i.ToList()));
        }

        public IObservable<Unit> TryLoad() {
            // An AsyncSubject replays its single value to subscribers that arrive after it
            // completes.
            var load = new AsyncSubject<Unit>();
            Action<InventoryInfo> setInventory = inv => {
                OwnedItemsAlg.Set(inv.ownedItems.ToSet());
                BuffCoinsAlg.Set(inv.buffcoins);
                load.OnNext(Unit.Default);
                load.OnCompleted();
            };
            LoadFromPlayFab(setInventory);
            // Skip(1) drops the first combined value, and Throttle collapses changes made within
            // 500 ms into one write of the latest state.
            UpdateInventory
                .Skip(1)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .ObserveOnMainThread()
                .Subscribe(i => disk.Save(i));

            var appEvents = AppCon.Instance.Events;
            appEvents.gameOver.Subscribe(r => AddCoins(r.coins));
            // Ad coins count only when the ad result is Finished.
            appEvents.ad.Where(a => a.result == global::Meta.GameOver.AdResult.Finished).Subscribe(a => AddCoins(a.coinValue));
            return load.AsObservable();
        }

        void LoadFromPlayFab(Action<InventoryInfo> setInventory) {
            PlayFabInit.PlayFabId.Subscribe(id => {
                var request = new PlayFab.ClientModels.GetUserInventoryRequest();
                PlayFab.PlayFabClientAPI.GetUserInventory(
                    request,
                    result => {
                        var inventory = new InventoryInfo(
                            result.VirtualCurrency.GetOrElse("BC", 0),
                            result.Inventory.Select(i => i.ItemId).ToList());
                        // The server copy is saved to disk so a later offline start can fall back
                        // to it.
                        disk.Save(inventory);
                        setInventory(inventory);
                    },
                    error => LoadFromDisk(setInventory));
            }, ex => LoadFromDisk(setInventory));
        }

        void LoadFromDisk(Action<InventoryInfo> setInventory) {
            disk.LoadAsync().Subscribe(
                setInventory,
                ex => {
                    var inv = InventoryInfo.Default();
                    try {
                        disk.Save(inv);
                    }
                    catch { }
                    setInventory(inv);
                });
        }

        void AddCoins(int coins) {
            // Zero or negative amounts are ignored.
            if (coins <= 0) return;

            PlayFabInit.PlayFabId.ContinueWith(id =>
                PlayFabUtils.Call<PlayFab.ClientModels.AddUserVirtualCurrencyRequest,
                        PlayFab.ClientModels.ModifyUserVirtualCurrencyResult>(
                    PlayFab.PlayFabClientAPI.AddUserVirtualCurrency,
                    new PlayFab.ClientModels.AddUserVirtualCurrencyRequest() { VirtualCurrency = "BC", Amount = coins}))
            .Subscribe(result => {
                // The local balance rises only after the server call succeeds; on failure the
                // coins are not added.
                BuffCoinsAlg.Add(coins);
            }, ex => {
                // The error message is shown at most once per Inventory instance.
                if (showCoinErrorMessage) {
                    AppCon.Instance.errorDialog.Show("Unable to save your coins."
                        + "|For now, we require an internet connection to earn coins."
                        + "|We're working on that though!|");
                    showCoinErrorMessage = false;
                }
            });
        }

        /// <summary>
        /// Changes only the local observables, which then reach disk through the throttled save.
        /// </summary>
        public void Purchased(int cost, IEnumerable<CatalogItem> items) {
            BuffCoinsAlg.Subtract(cost);
            OwnedItemsAlg.Add(items.Select(i => i.itemId).ToSet());
        }
    }

    [Serializable]
    public struct InventoryInfo : IEquatable<InventoryInfo> {
        public readonly int buffcoins;
        public readonly List<string> ownedItems;

        public InventoryInfo(int buffcoins, List<string> ownedItems) {
            this.buffcoins = buffcoins;
            this.ownedItems = ownedItems;
        }

        public static InventoryInfo Default() => new InventoryInfo(0, new List<string>());

        /// <summary>
        /// The lists are compared in order, so the same items in a different order are not equal.
        /// </summary>
        public bool Equals(InventoryInfo other) =>
            buffcoins == other.buffcoins && ownedItems.SequenceEqual(other.ownedItems);
    }
}
