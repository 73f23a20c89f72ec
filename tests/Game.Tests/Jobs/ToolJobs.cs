/*
 * Runs two scenes end to end. The first seeds a server account with coins, boots the purchase
 * scene, and checks the account's balance, its inventory and the log. The second boots the
 * gradient panel and checks which texels a hair-tone change rewrites.
 */
using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Jobs {
  public class ToolJobs : HostWorld {
    [Fact]
    public void The_purchase_test_signs_in_and_buys_a_viking_axe_with_the_account_coins() {
      PlayFabServer.GrantCoins(Device, 250);
      var log = Logged(() => Boot("PurchaseTest"));
      var account = PlayFabServer.FindAccount(Device);
      // The account starts with 250 coins and ends with 50, so the one purchase took 200, and the
      // axe must be the only item it owns.
      Assert.Equal((50, "VikingAxe"), (account.Coins, Assert.Single(account.Items)));
      Assert.Contains("Got PlayFabID (existing account): " + account.PlayFabId, log);
      Assert.Contains("Confirmed: order-", log);
    }

    [Fact]
    public void Moving_the_hair_slider_recolours_the_hair_and_leaves_the_skin() {
      Boot("GradientPanel");
      var panel = GameObject.Find("GradientPanel").GetComponent<GradientPanel>();
      var before = ((Texture2D) panel.image.texture).GetPixels32();
      var skin = panel.skinGradientPreview.texture;
      var hair = ((Texture2D) panel.hairGradientPreview.texture).GetPixels32();
      var replaced = new[] { panel.image.texture, skin, panel.hairGradientPreview.texture };
      Run("set HairTones 3");
      // Unity's overloaded equality reports a destroyed object as null, so all three old textures
      // must have been destroyed rather than reused.
      Assert.All(replaced, t => Assert.True(t == null));
      var after = ((Texture2D) panel.image.texture).GetPixels32();
      // This reads the first 256 texels as rows of 16. Only the first 8 columns of each row must
      // keep their colour, and at least one texel in the other columns must change.
      var left = Enumerable.Range(0, 256).Where(i => i % 16 < 8).ToList();
      Assert.All(left, i => Assert.Equal(before[i], after[i]));
      Assert.Contains(Enumerable.Range(0, 256).Except(left), i => !before[i].Equals(after[i]));
      Assert.NotEqual(hair, ((Texture2D) panel.hairGradientPreview.texture).GetPixels32());
      Assert.NotSame(skin, panel.skinGradientPreview.texture);
    }
  }
}
