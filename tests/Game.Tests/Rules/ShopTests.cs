/*
 * Tests the shop model and its UI pieces. It covers cart totals and the order in which a cart
 * publishes changes, and how the purchase dialog prices a cart against the coin balance loaded
 * from the server. It also covers the algebraic observables that report each operation before the
 * new total, and converting served catalog items into the game's items. Button tests check which
 * saved hat selects a catalog button and when a priced item keeps its coin icon.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using LorveRo.Meta;
using PlayFab;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Served = PlayFab.ClientModels.CatalogItem;

namespace Rules {
  public class Shop : World {
    static CatalogItem Item(string id, int cost) => new CatalogItem(id, id, "axe", "", cost, null);

    /// <summary>
    /// Joins item ids into one string, so a list reads like "AB".
    /// </summary>
    static string Ids(IEnumerable<CatalogItem> items) => string.Concat(items.Select(i => i.itemId));

    [Fact]
    public void A_cart_total_skips_owned_items_and_counts_a_repeated_item_once() {
      var cart = new[] { Item("A", 100), Item("B", 50), Item("A", 100), Item("C", 20) };
      // A is counted once at 100, C adds 20, and the owned B is skipped, for a total of 120.
      Assert.Equal(120, CatalogItem.ComputeTotal(cart, new HashSet<string> { "B" }));
    }

    [Fact]
    public void A_cart_publishes_each_change_before_its_full_list_and_a_replacement_only_as_a_list() {
      var cart = new Cart<CatalogItem>();
      var log = new List<string>();
      cart.Added.Subscribe(l => log.Add("+" + Ids(l)));
      cart.Removed.Subscribe(l => log.Add("-" + Ids(l)));
      cart.Items.Subscribe(l => log.Add("=" + Ids(l)));
      cart.Set(new[] { Item("A", 1) });
      cart.Add(Item("B", 1));
      cart.Remove(Item("A", 1));
      cart.Set(new[] { Item("C", 1) });
      // The first "=" is the empty list given on subscribing. Add and Remove publish their item
      // and then the list, while Set publishes only the list.
      Assert.Equal(new[] { "=", "=A", "+B", "=AB", "-A", "=B", "-B", "=C" }, log);
    }

    [Theory]
    [InlineData(150, true)]
    [InlineData(149, false)]
    public void The_purchase_dialog_charges_unowned_items_once_and_allows_only_what_the_coins_cover(int coins, bool affordable) {
      var app = App();
      var player = SystemInfo.deviceUniqueIdentifier;
      PlayFabServer.GrantCoins(player, coins);
      PlayFabServer.FindAccount(player).Items.Add("BeardBraids");
      for (var i = 0; i < 6; i++) {
        // Six 0.1 s steps let the app sign in and load the inventory, so the balance reflects the
        // grant.
        Engine.Step(0.1f);
      }
      Assert.Equal(coins, app.InventoryBroker.BuffCoins.Value);

      var ui = new GameObject("CharacterUI");
      // The object starts inactive so its fields can be assigned before the components' enable
      // logic runs on activation.
      ui.SetActive(false);
      var character = ui.AddComponent<CharacterUI>();
      character.cart = new Cart<CatalogItem>();
      // BalloonAxe appears twice and BeardBraids is already owned, so the total is 150. A balance
      // of 149 is one coin short.
      character.cart.Set(new[] { Item("BalloonAxe", 150), Item("BeardBraids", 50), Item("BalloonAxe", 150) });

      var go = new GameObject("PurchaseDialog");
      go.SetActive(false);
      var dialog = go.AddComponent<PurchaseDialog>();
      T Part<T>(string name) where T : Component {
        var part = new GameObject(name).AddComponent<T>();
        part.transform.SetParent(go.transform);
        return part;
      }
      dialog.characterUi = character;
      dialog.spinner = Part<Spinner>("Spinner");
      dialog.cancel = Part<Button>("Cancel");
      dialog.accept = Part<Button>("Accept");
      dialog.costDisplay = Part<Text>("Cost");
      dialog.messageDisplay = Part<Text>("Message");
      go.SetActive(true);

      Assert.Equal("150", dialog.costDisplay.text);
      Assert.Equal(affordable, dialog.accept.interactable);
      Assert.Equal(affordable ? dialog.purchaseMessage : dialog.insufficientFundsMessage, dialog.messageDisplay.text);
      Assert.False(dialog.spinner.gameObject.activeSelf);
    }

    [Fact]
    public void An_algebraic_value_folds_operations_and_reports_each_operand_before_the_new_total() {
      var value = AlgebraicObservable.ForInt(10);
      var log = new List<string>();
      value.Value.Subscribe(v => log.Add("=" + v));
      value.Added.Subscribe(v => log.Add("+" + v));
      value.Subtracted.Subscribe(v => log.Add("-" + v));
      value.WasSet.Subscribe(v => log.Add("set" + v));
      Assert.Empty(log);
      value.Add(5);
      value.Subtract(3);
      value.Set(7);
      value.Add(1);
      Assert.Equal(new[] { "+5", "=15", "-3", "=12", "set7", "=7", "+1", "=8" }, log);
    }

    [Fact]
    public void Set_operations_make_new_sets_so_emitted_totals_never_change() {
      var owned = AlgebraicObservable.ForSet<string>();
      var totals = new List<HashSet<string>>();
      owned.Value.Subscribe(totals.Add);
      // The set starts empty. Adding ab gives ab. Subtracting a and z gives b, because the absent
      // z is ignored. Adding c gives bc. Each stored total keeps the value it had when emitted.
      owned.Add(new HashSet<string> { "a", "b" });
      owned.Subtract(new HashSet<string> { "a", "z" });
      owned.Add(new HashSet<string> { "c" });
      Assert.Equal(new[] { "ab", "b", "bc" }, totals.Select(t => string.Concat(t.OrderBy(x => x))));
    }

    static Served Offer(string id, string customData, string currency, uint price) =>
      new Served { ItemId = id, DisplayName = id + " name", ItemClass = "hat", CustomData = customData,
                   VirtualCurrencyPrices = new Dictionary<string, uint> { { currency, price } } };

    [Fact]
    public void A_served_item_costs_its_BC_price_and_has_colours_only_when_its_custom_data_names_them() {
      // Only a BC price counts, so the axe priced in another currency costs 0. Its null custom
      // data leaves colors null.
      var hat = CatalogItem.From(Offer("HeadMoose", "{\"colors\":\"RGBP\"}", "BC", 150));
      var axe = CatalogItem.From(Offer("Axe", null, "XX", 3));
      Assert.Equal((150, "RGBP"), (hat.cost, new string(hat.colors)));
      Assert.Equal((0, null), (axe.cost, axe.colors));
    }

    /// <summary>
    /// Builds a button with a Text child and, optionally, a Coin image child, and adds the item
    /// component only after those children exist.
    /// </summary>
    ToggleButtonItem ItemButton(bool withCoin) {
      var go = new GameObject("Item", typeof(Button));
      new GameObject("Text", typeof(Text)).transform.SetParent(go.transform);
      if (withCoin) {
        new GameObject("Coin", typeof(Image)).transform.SetParent(go.transform);
      }
      return go.AddComponent<ToggleButtonItem>();
    }

    [Theory]
    [InlineData("HeadMoose", "{\"colors\":\"RGBP\"}", "HeadMooseB")]
    [InlineData("Hair", null, "Hair")]
    public void A_saved_hat_of_any_colour_selects_its_catalog_button(string id, string customData, string savedHat) {
      Base();
      var button = ItemButton(false);
      button.Init(CatalogItem.From(Offer(id, customData, "BC", 0)), false);
      // The button's value must equal the saved hat recoloured red. A saved variant such as
      // HeadMooseB therefore selects the same button as the coloured catalog id, while an id
      // without colours is left as it is.
      Assert.Equal(Outfits.Hats.WithColor(savedHat, OutfitColor.Red), button.value);
      Assert.Equal(id + " name", button.gameObject.name);
    }

    [Theory]
    [InlineData(0, false, false)]
    [InlineData(150, true, false)]
    [InlineData(150, false, true)]
    public void Only_a_priced_unowned_item_keeps_its_coin(int cost, bool owned, bool coinKept) {
      Base();
      var button = ItemButton(true);
      button.Init(Item("BalloonAxe", cost), owned);
      Engine.Step(0.02f);
      Assert.Equal(coinKept, button.coin != null);
      // After one step the coin child is gone unless the item costs something and is not owned.
      // Free is always the opposite of keeping the coin.
      Assert.Equal(!coinKept, button.Free);
    }
  }
}
