/*
 * Checks app-level rules. These are how a version string is shown, how settings and outfits reach
 * disk and come back, and what a first run stores. It also checks that settings copy an outfit
 * they are given, and how startup ends when no catalog source ever loads. The startup case depends
 * on the engine clock to time when the error appears.
 */
using System.IO;
using LorveRo.Meta;
using Meta;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Rules {
  public class AppRules : World {
    [Theory]
    [InlineData("build 2151012", "2.15.10b12")]
    [InlineData("1.0", "1.0")]
    [InlineData(null, null)]
    public void A_seven_digit_version_reads_as_major_minor_patch_and_build(string version, string shown) {
      Assert.Equal(shown, AppCon.ParseVersion(version));
    }

    /// <summary>
    /// Each call makes a fresh broker and loads before returning. A second call therefore sees only
    /// what earlier calls wrote to storage.
    /// </summary>
    static SettingsBroker Broker() {
      var broker = new GameObject("Settings").AddComponent<SettingsBroker>();
      broker.TryLoad();
      return broker;
    }

    [Fact]
    public void Saved_settings_and_outfit_come_back_from_disk() {
      Base();
      var outfit = new Outfit {
        gender = Gender.Female, hat = "HeadMooseB", outfitColor = OutfitColor.Blue, axe = "VikingAxe",
        beard = new[] { "BeardBraids", "BeardNormal", "BeardTree", "BeardNormal" }, hair = 3, skin = 5
      };
      Broker().Save(new Settings(false, outfit, 0.25f));
      // This broker holds none of the first broker's in-memory state, so every value checked below
      // must have round-tripped through storage.
      var loaded = Broker();
      Assert.False(loaded.Current.Value.tutorialOn);
      Assert.Equal(0.25f, loaded.MusicVolume.Value);
      Assert.Equivalent(outfit, loaded.Current.Value.outfit, strict: true);
    }

    [Fact]
    public void Without_saved_settings_the_defaults_are_saved_with_the_tutorial_on() {
      Base();
      var first = Broker();
      Assert.True(first.Current.Value.tutorialOn);
      Assert.Equal(SettingsBroker.DefaultMusicVolume, first.MusicVolume.Value);
      // A second load gives the same outfit, which shows that the first load stored its defaults
      // instead of only building them in memory.
      var again = Broker();
      Assert.Equivalent(first.Current.Value.outfit, again.Current.Value.outfit, strict: true);
    }

    [Fact]
    public void Settings_keep_their_own_copy_of_a_new_outfit() {
      var outfit = Outfits.Random();
      var settings = new Settings(true, Outfits.Random(), 0.5f).Transform(b => b.SetOutfit(outfit).SetTutorialOn(false));
      // Changing the caller's array after SetOutfit must not reach the settings. The test expects
      // the first beard slot of the settings' own copy to read BeardNormal.
      outfit.beard[0] = "BeardCthulu";
      Assert.Equal(Outfits.Beards.BeardNormal, settings.outfit.beard[0]);
      Assert.Equal((false, 0.5f), (settings.tutorialOn, settings.musicVolume));
    }

    [Fact]
    public void A_startup_source_that_never_loads_ends_in_the_error_dialog_and_a_startup_error_event() {
      // No bundled catalog, nothing on disk, and the server refuses the catalog after sign-in.
      Engine.ResourcesFolder = Path.Combine(Application.persistentDataPath, "no-resources");
      // There is no resources folder, so the app has nothing bundled to fall back on.
      var app = App();
      Engine.Step(0.1f);
      // The server is unreachable for two steps after the first step and then comes back, yet the
      // catalog is still expected never to load.
      PlayFabServer.Unreachable = true;
      Engine.Step(0.1f);
      Engine.Step(0.1f);
      PlayFabServer.Unreachable = false;
      while (Engine.Clock < 19) {
        Engine.Step(0.5f);
      }
      // At clock 19 the dialog is still hidden, and by 22 it is shown. The error must therefore
      // surface between those two times.
      Assert.False(app.errorDialog.gameObject.activeSelf);
      while (Engine.Clock < 22) {
        Engine.Step(0.5f);
      }
      Assert.True(app.errorDialog.gameObject.activeSelf);
      Assert.StartsWith("Something went wrong, sorry.", app.errorDialog.messageDisplay.text);
      var error = Assert.Single(PlayFabServer.Events, e => e.EventName == "PlayerError");
      Assert.Equal("Startup Error", error.Body["ErrorName"]);
      // After the failure, no scene is left loaded.
      Assert.Empty(app.Scenes.GetLoaded());
    }
  }
}
