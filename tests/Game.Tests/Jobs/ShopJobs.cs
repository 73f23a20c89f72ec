using Host;
using Meta;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jobs {
  public class ShopJobs : HostWorld {
    /// <summary>
    /// Waits for the dialog shade to go, so the next click reaches the screen's buttons.
    /// </summary>
    static void EnterCharacterScreen() {
      Run("click CharacterButton");
      Assert.True(WaitFor(() => GameObject.Find("GearButton") != null && GameObject.Find("DialogShade") == null, 2f));
    }

    static void BackInMenu() =>
      Assert.True(WaitFor(() => GameObject.Find("PlayButton") != null && Shown("Coins") != null, 2f));

    /// <summary>
    /// Picks an axe and accepts it; BuyButton must then appear, which the test uses to mean the axe
    /// is not yet owned.
    /// </summary>
    static void BuyAxe(string axe) {
      EnterCharacterScreen();
      Run("click GearButton", "click " + axe, "click AcceptButton");
      Assert.True(WaitFor(() => GameObject.Find("BuyButton") != null, 2f));
    }

    [Fact]
    public void Customizing_shows_the_cart_total_and_accepting_a_free_outfit_saves_it() {
      Boot();
      // Picks a colour and gender other than the current ones, so the saved change can be seen
      // after the reboot.
      var colour = Settings.outfit.outfitColor == OutfitColor.Blue ? OutfitColor.Purple : OutfitColor.Blue;
      var gender = Settings.outfit.gender == Gender.Male ? Gender.Female : Gender.Male;
      // An axe the catalog no longer has leaves the axes unselected until one is clicked.
      var outfit = Settings.outfit;
      outfit.axe = "RetiredAxe";
      AppCon.Instance.SettingsBroker.Save(Settings.Transform(b => b.SetOutfit(outfit)));
      EnterCharacterScreen();
      Run("click GearButton", "click Balloon Axe");
      Program.Wait(2f);
      // The unowned Balloon Axe puts 150 in the cart, and switching back to the plain Axe brings
      // it to 0.
      Assert.Equal("150", Shown("CartText"));
      Run("click Axe");
      Program.Wait(1f);
      Assert.Equal("0", Shown("CartText"));
      Run("click BodyButton", "click " + colour, "click " + gender, "click AcceptButton");
      BackInMenu();
      Boot();
      Assert.Equal((colour, gender, "Axe"), (Settings.outfit.outfitColor, Settings.outfit.gender, Settings.outfit.axe));
    }

    [Fact]
    public void Buying_with_buff_coins_updates_server_and_game_and_short_funds_are_refused() {
      PlayFabServer.GrantCoins(Device, 200);
      Boot();
      BuyAxe("Balloon Axe");
      Run("click BuyButton");
      BackInMenu();
      var account = PlayFabServer.FindAccount(Device);
      // 200 granted minus the 150 the Balloon Axe costs leaves 50.
      Assert.Equal(50, account.Coins);
      Assert.Contains("BalloonAxe", account.Items);
      Assert.Equal("50", Shown("Coins"));
      Assert.Contains("BalloonAxe", AppCon.Instance.InventoryBroker.OwnedItems.Value);
      Assert.Equal("BalloonAxe", Settings.outfit.axe);

      BuyAxe("Megalodon Axe");
      // 50 coins cannot pay for this axe, so BuyButton is disabled and the stub Button ignores the
      // click.
      Assert.Equal("Sorry, not enough Buff Coins.", Shown("PurchaseMessage"));
      Assert.False(GameObject.Find("BuyButton").GetComponent<Button>().interactable);
      Run("click BuyButton");
      Program.Wait(1f);
      Assert.NotNull(GameObject.Find("PurchaseDialog"));
      // Server, inventory and broker are all unchanged after the refusal.
      Assert.Equal(50, account.Coins);
      Assert.DoesNotContain("MagAxe", account.Items);
      Assert.Equal(50, AppCon.Instance.InventoryBroker.BuffCoins.Value);
    }
  }
}
