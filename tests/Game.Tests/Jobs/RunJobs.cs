/*
 * Plays full runs through the host and checks their outcome. Stanzas spawn by level, keys and the
 * tap region drive the runner, and hits shrink the beard down to game over. Coins then reach the
 * game record and the server, and a finished ad doubles them. The tutorial hands over to the
 * standard game. Steer dodges obstacles until a condition holds, and RunToGameOver just lets them
 * hit. Pool belongs to the current GameController, so handlers are added only once a run has
 * started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using LorveRo.Game.Configurations;
using LorveRo.Game.Views;
using Meta;
using Meta.GameOver;
using PlayFab;
using UniRx;
using UnityEngine;
using Xunit;

namespace Jobs {
  public class RunJobs : HostWorld {
    [Fact]
    public void A_run_spawns_stanzas_level_by_level_scores_and_shouts_the_next_level() {
      Boot();
      PlayStandard();
      var levels = new List<int>();
      // Records the level of each stanza that enters the group as Undeveloped, in spawn order.
      Pool.GetGroup(GameMatcher.Stanza).OnEntityAdded += (g, e, i, c) => {
        if (e.stanza.status == StanzaStatus.Undeveloped) levels.Add(e.stanza.stanzaDef.level);
      };
      Assert.True(Steer(() => Events.Get().Level.Value == 1, 60f));
      // The first eight stanzas spawned all belong to level 0.
      Assert.Equal(Enumerable.Repeat(0, 8), levels.Take(8));
      Assert.Equal("1", Shown("Level"));
      Assert.NotEqual("Go Lumberjack, Go!", Shown("Shout"));
      Assert.True(Pool.score.value > 100);
      // A score of 123.4 shows as "123 ft".
      Assert.Equal(Pool.score.value.ToString("#") + " ft", Shown("Score"));
      Assert.NotEmpty(Pool.GetGroup(GameMatcher.Scenery).GetEntities());
      Assert.Equal(4, GameObject.Find("Ground").GetComponent<MeshFilter>().sharedMesh.vertices.Length);
    }

    [Fact]
    public void Keys_jump_roll_and_chop_and_holding_the_screen_jumps() {
      Boot();
      PlayStandard();
      var player = Pool.playerEntity;
      bool Running() => player.playerState.current == Player.State.Run;
      // Each action waits for the Run state again before the next key, so each starts from
      // running.
      Run("key W");
      Program.Wait(0.2f);
      Assert.True(player.position.y > 1f);
      Assert.True(WaitFor(Running, 2f));
      Run("key S");
      Assert.True(WaitFor(() => Pool.isRolling, 0.2f));
      Assert.True(WaitFor(Running, 2f));
      Run("key D");
      Assert.True(WaitFor(() => Pool.isChopping, 0.2f));
      Assert.True(WaitFor(Running, 2f));
      // Holding the tap region jumps as W does; it is released at the end so the hold does not
      // outlive the test.
      Run("hold TapRegion");
      Program.Wait(0.2f);
      Assert.True(player.position.y > 1f);
      Run("release TapRegion");
    }

    [Fact]
    public void Hits_take_the_beard_and_the_last_ends_the_run_in_a_record_the_game_over_screen_and_server_coins() {
      // Sets gameStartCoins to 10, so the server should end at 10 plus the run's coins.
      PlayFabServer.GrantCoins(Device, 10);
      Boot();
      PlayStandard();
      var beards = new List<int>();
      // Starts at 1 and keeps the lowest time scale seen, which must dip below 0.1 during the run.
      var slowest = 1f;
      Events.Get().Beard.Subscribe(beards.Add);
      Events.Get().TimeScale.Subscribe(t => slowest = Math.Min(slowest, t));
      RunToGameOver();
      // With no steering, each hit takes one beard step from 5, and the step to 0 ends the run.
      Assert.Equal(new[] { 5, 4, 3, 2, 1, 0 }, beards);
      Assert.True(slowest < 0.1f);
      var record = AppCon.Instance.Events.lastGameRecord.Value;
      Assert.True(record.score > 0 && record.coins > 0 && !record.tutorial);
      Assert.Equal(10, record.gameStartCoins);
      Assert.Equal("You ran " + record.score.ToString("#") + " ft! So buff!", Shown("FinalScore"));
      Assert.Equal(record.coins.ToString(), Shown("GameCoins"));
      Assert.Equal(10 + record.coins, PlayFabServer.FindAccount(Device).Coins);
      // PlayerCoins is read only after this wait.
      Program.Wait(4f);
      Assert.Equal((10 + record.coins).ToString(), Shown("PlayerCoins"));
    }

    [Fact]
    public void The_tutorial_hands_over_to_the_standard_game_and_its_game_over_turns_the_setting_off() {
      Boot();
      // The tutorial setting is on by default, so Play without the toggle starts the tutorial.
      var debris = new List<Entitas.Entity>();
      var brambles = new List<BrambleMesh>();
      // Everything the run logs is captured here, so it can be checked for warnings afterwards.
      var log = Logged(() => {
        Run("click PlayButton");
        Assert.True(WaitFor(() => GameController.Instance != null, 2f));
        Assert.IsType<TutorialConfig>(GameController.Instance.config);
        Pool.GetGroup(GameMatcher.Gravity).OnEntityAdded += (g, e, i, c) => debris.Add(e);
        Pool.GetGroup(GameMatcher.View).OnEntityAdded += (g, e, i, c) =>
          brambles.AddRange(e.view.gameObject.GetComponentsInChildren<BrambleMesh>());
        // Done when the running config becomes StandardConfig, which is the handover.
        Assert.True(Steer(() => GameController.Instance?.config is StandardConfig, 60f));
        // The layers that meet: chopped trees' debris is destroyed once off screen.
        Assert.Contains(debris, e => !e.isGravity);
        // The long-jump lesson's brambles have their meshes built.
        Assert.NotEmpty(brambles);
        Assert.All(brambles, b => Assert.NotEmpty(b.GetComponent<MeshFilter>().sharedMesh.vertices));
        // The setting stays on through the handover and turns off only at that run's game over.
        Assert.True(Settings.tutorialOn);
        RunToGameOver();
      });
      Assert.DoesNotContain("Warning", log);
      Assert.True(AppCon.Instance.Events.lastGameRecord.Value.tutorial);
      Assert.False(Settings.tutorialOn);
    }

    [Fact]
    public void A_finished_rewarded_ad_doubles_the_run_coins_on_screen_and_on_the_server() {
      Boot();
      PlayStandard();
      RunToGameOver();
      Run("click PlayAgainButton");
      RunToGameOver();
      var record = AppCon.Instance.Events.lastGameRecord.Value;
      var account = PlayFabServer.FindAccount(Device);
      var coins = account.Coins;
      // At game over the server already holds the start coins plus the run's coins.
      Assert.Equal(record.gameStartCoins + record.coins, coins);
      Program.Wait(4f);
      Run("click AdButton");
      Program.Wait(4f);
      // With 12 run coins and 30 on the server, the screen would show "24" and the server would
      // hold 42.
      Assert.Equal((2 * record.coins).ToString(), Shown("GameCoins"));
      Assert.NotNull(GameObject.Find("BadgeX2"));
      Assert.Equal(coins + record.coins, account.Coins);
      Assert.Equal((coins + record.coins).ToString(), Shown("PlayerCoins"));
    }

    [Fact]
    public void Game_overs_and_ads_reach_the_server_as_player_events() {
      Boot();
      PlayStandard();
      RunToGameOver();
      var record = AppCon.Instance.Events.lastGameRecord.Value;
      // Exactly one event follows the first game over, and it is tagged with this device's
      // account.
      var gameOver = Assert.Single(PlayFabServer.Events);
      Assert.Equal(("GameOver", PlayFabServer.FindAccount(Device).PlayFabId), (gameOver.EventName, gameOver.PlayFabId));
      // The first game of a session counts 1 in SessionGames.
      Assert.Equal((record.score, record.coins, false, 1), ((float) gameOver.Body["Score"], (int) gameOver.Body["Coins"],
        (bool) gameOver.Body["Tutorial"], (int) gameOver.Body["SessionGames"]));
      Run("click PlayAgainButton");
      RunToGameOver();
      Run("click AdButton");
      var ad = Assert.Single(PlayFabServer.Events, e => e.EventName == "AdView");
      Assert.Equal(AdResult.Finished, ad.Body["Result"]);
      Assert.Equal(AppCon.Instance.Events.lastGameRecord.Value.coins, ad.Body["CoinValue"]);
      // The ad event carries the same session id as the game over.
      Assert.Equal(gameOver.Body["SessionId"], ad.Body["SessionId"]);
    }
  }
}
