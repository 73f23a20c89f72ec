using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Meta;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jobs {
  public class MenuJobs : HostWorld {
    [Fact]
    public void Start_loads_settings_catalog_and_coins_then_shows_the_main_menu() {
      // Granted before Boot, so the 75 shown must come from the server at start.
      PlayFabServer.GrantCoins(Device, 75);
      Boot();
      Assert.Equal("v1020304", Shown("Version"));
      Assert.Equal("75", Shown("Coins"));
      Assert.True(Settings.tutorialOn);
      Assert.True(GameObject.Find("TutorialToggle").GetComponent<Toggle>().isOn);
      Assert.Equal(PlayFabServer.Catalog.Select(i => i.ItemId), Catalog().items.Select(i => i.itemId));
    }

    [Fact]
    public void Offline_the_start_takes_settings_catalog_and_inventory_from_disk_else_the_bundled_catalog() {
      PlayFabServer.GrantCoins(Device, 40);
      PlayFabServer.FindAccount(Device).Items.Add("VikingAxe");
      Boot();
      // Turning the tutorial off while online gets it saved to Data, so the offline Boot below can
      // only show false by reading the saved settings.
      Run("click TutorialToggle");
      PlayFabServer.Unreachable = true;
      // Without the bundled catalog, the catalog can come only from disk.
      Engine.ResourcesFolder = Directory.CreateDirectory(Path.Combine(Data, "stanzas-only")).FullName;
      File.Copy(Path.Combine(Resources, "Stanzas.txt"), Path.Combine(Engine.ResourcesFolder, "Stanzas.txt"));
      Boot();
      Assert.NotNull(GameObject.Find("PlayButton"));
      Assert.Equal("40", Shown("Coins"));
      Assert.Contains("VikingAxe", AppCon.Instance.InventoryBroker.OwnedItems.Value);
      Assert.False(Settings.tutorialOn);
      Assert.Equal(PlayFabServer.Catalog.Select(i => i.ItemId), Catalog().items.Select(i => i.itemId));

      // The server stays unreachable, but this data folder is empty: coins fall to 0, the catalog
      // comes from the bundled Resources, and it is written to catalog.dat.
      Engine.ResourcesFolder = Resources;
      var fresh = Path.Combine(Data, "fresh");
      Program.Boot(null, fresh);
      Assert.NotNull(GameObject.Find("PlayButton"));
      Assert.Equal("0", Shown("Coins"));
      Assert.Contains(Catalog().items, i => i.itemId == "VikingAxe");
      Assert.True(File.Exists(Path.Combine(fresh, "catalog.dat")));
    }

    /// <summary>
    /// The clip name of the loudest source that has a clip; First throws when no source has a clip.
    /// </summary>
    static string Song() => AppCon.Instance.music.GetComponents<AudioSource>()
      .Where(s => s.clip != null).OrderByDescending(s => s.volume).First().clip.name;

    static float Volume() => AppCon.Instance.music.GetComponents<AudioSource>().Max(s => s.volume);

    [Fact]
    public void Music_follows_the_screens_and_the_volume_setting_is_applied_and_saved() {
      Boot();
      Program.Wait(1f);
      Assert.Equal("StompTheCountry", Song());
      Assert.Equal(0.8f, Volume(), 3);
      Run("click SettingsButton", "set MusicVolume 0.5", "click SettingsClose");
      // Setting 0.5 gives 0.4 at the loudest source, so the source plays at 0.8 of the setting;
      // the default likewise gives 0.8.
      Assert.Equal(0.4f, Volume(), 3);
      Run("click PlayButton");
      Program.Wait(2f);
      Assert.Contains(Song(), new[] { "DownHomeRag", "BadAndUgly", "RockingCountryMan" });
      Assert.Equal(0.4f, Volume(), 3);
      // Each game song plays once and another follows.
      var songs = new List<string> { Song() };
      for (var i = 0; i < 2; i++) {
        // The stub AudioSource stops a non-looping clip once time reaches its length, so a
        // 1-second clip ends well within the 3-second wait and the next song must take over.
        AppCon.Instance.music.GetComponents<AudioSource>().Single(s => s.clip?.name == songs[i]).clip.length = 1f;
        Program.Wait(3f);
        songs.Add(Song());
        Assert.NotEqual(songs[i], songs[i + 1]);
      }
      // After a restart, the saved 0.5 must again give 0.4.
      Boot();
      Program.Wait(1f);
      Assert.Equal(0.5f, Settings.musicVolume);
      Assert.Equal(0.4f, Volume(), 3);
    }

    [Fact]
    public void The_console_opens_on_its_gesture_lists_session_settings_and_a_topic_and_exits() {
      Boot();
      Assert.Null(GameObject.Find("ConsoleDialog"));
      // The console stays closed until this whole sequence of taps and swipes on ConsoleButton has
      // been made.
      Run("tap ConsoleButton", "swipe ConsoleButton right", "tap ConsoleButton", "tap ConsoleButton",
        "swipe ConsoleButton down", "swipe ConsoleButton down");
      Assert.NotNull(GameObject.Find("ConsoleDialog"));
      // Re-read on each call, because every command replaces the lines shown.
      string[] Lines() => GameObject.Find("ConsoleLines").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
      Run("type ConsoleInput ls session");
      Assert.Equal(AppCon.Instance.SessionBroker.Current.Value.ToString(), Assert.Single(Lines()));
      Run("type ConsoleInput ls settings");
      Assert.Equal(Settings.ToString(), Assert.Single(Lines()));
      Run("type ConsoleInput version");
      // version prints three lines, and the first echoes the prompt and the command.
      Assert.Equal(3, Lines().Length);
      Assert.EndsWith(" [version]> Version: 1.2.3b4", Lines()[0]);
      Run("type ConsoleInput exit");
      Assert.Null(GameObject.Find("ConsoleDialog"));
    }
  }
}
