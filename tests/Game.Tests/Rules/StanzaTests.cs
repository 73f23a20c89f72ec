/*
 * Tests how stanzas are read, ordered, built and retired. Parsing turns semicolon-separated lines
 * into stanza definitions. The level-window sequence decides which of them come next and raises a
 * completion event. The factory turns a stanza's line text into part entities placed from prefab
 * offsets and a foot spacing. The update and destruct systems then develop a stanza when it enters
 * the ground bounds, mark it once it has passed them, and destroy its parts together with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using LorveRo.Game.Configurations;
using LorveRo.Game.Features.Director;
using Meta;
using UniRx;
using UnityEngine;
using Xunit;

namespace Rules {
  /// <summary> A config whose optional coins always (1) or never (0) appear. </summary>
  public class OddsConfig : BaseConfig {
    /// <summary>
    /// The field is static, so every instance sees the value the test sets before building.
    /// </summary>
    public static float chance;
    public override float CoinChance() => chance;
  }

  public class StanzaDefinitions : World {
    /// <summary>
    /// Builds a stanza with the given id and level, a respite of 0 and line text "B".
    /// </summary>
    static Stanza S(int id, int level) => new Stanza(id, level, 0, "B");

    /// <summary> The ids of the next n stanzas, sorted. </summary>
    static int[] Ids(StanzaSequence seq, int n) =>
      Enumerable.Range(0, n).Select(_ => seq.Get().value.id).OrderBy(i => i).ToArray();

    [Fact]
    public void Parse_keeps_valid_lines_and_skips_blank_and_invalid_ones() {
      // Kept: "3;1;2;B_E,1!" and the trimmed "4;777;0;MMM". Skipped: the blank line, 5 because its
      // text is refused, 6 because it has three fields, and 7 because its level is not a number.
      var text = string.Join(Environment.NewLine, "3;1;2;B_E,1!", "", "  4;777;0;MMM  ", "5;1;2;BX", "6;1;B", "7;a;2;B");
      Assert.Equal(new[] { (3, 1, 2, "B_E,1!"), (4, 777, 0, "MMM") },
        Stanza.Parse(text).Select(s => (s.id, s.level, s.respite, s.lines)));
    }

    [Fact]
    public void The_shipped_stanza_file_parses_whole_into_the_level_window() {
      var text = Resources.Load<TextAsset>("Stanzas").text;
      var stanzas = Stanza.Parse(text);
      // Every non-blank line of the shipped file must parse, and at least one stanza has level
      // 777.
      Assert.Equal(text.Split('\n').Count(l => l.Trim().Length > 0), stanzas.Count);
      Assert.Contains(stanzas, s => s.level == 777);
      Assert.True(new LevelWindowStanzaSequence(stanzas).Get().hasValue);
    }

    [Fact]
    public void A_level_plays_twice_then_joins_the_review_and_the_top_level_repeats_with_a_reward() {
      var seq = new LevelWindowStanzaSequence(new List<Stanza> { S(1, 0), S(2, 0), S(3, 1), S(9, 777) });
      var levels = new List<int>();
      seq.OnLevelComplete += levels.Add;
      // Level 0's two stanzas come around twice before any completion is reported.
      Assert.Equal(new[] { 1, 2 }, Ids(seq, 2));
      Assert.Equal(new[] { 1, 2 }, Ids(seq, 2));
      Assert.Empty(levels);
      // After that, two passes of 1, 2, 3 and 9 follow, and by their end the handler has received
      // 1.
      Assert.Equal(new[] { 1, 2, 3, 9 }, Ids(seq, 4));
      Assert.Equal(new[] { 1, 2, 3, 9 }, Ids(seq, 4));
      Assert.Equal(new[] { 1 }, levels);
      // The next five draws include 3 twice, and the handler has received 1 again.
      Assert.Equal(new[] { 1, 2, 3, 3, 9 }, Ids(seq, 5));
      Assert.Equal(new[] { 1, 1 }, levels);
    }

    [Fact]
    public void The_review_draws_at_least_four_past_stanzas_and_one_per_level_above_that() {
      // Sixteen stanzas, two per level from 0 to 7, plus one at level 777.
      var stanzas = Enumerable.Range(0, 16).Select(i => S(i, i / 2)).ToList();
      stanzas.Add(S(99, 777));
      var seq = new LevelWindowStanzaSequence(stanzas);
      var lengths = new List<int>();
      var gets = 0;
      // Each completion records how many draws happened since the previous completion, then resets
      // the count.
      seq.OnLevelComplete += _ => { lengths.Add(gets); gets = 0; };
      while (lengths.Count < 7) {
        seq.Get();
        gets++;
      }
      // Two passes over 2 own stanzas plus 0, 2, 4, 4, 4, 5, 6 past ones.
      Assert.Equal(new[] { 4, 8, 12, 12, 12, 14, 16 }, lengths);
    }

    [Fact]
    public void Empty_levels_give_nothing_and_without_reward_stanzas_only_leveled_ones_come() {
      var seq = new LevelWindowStanzaSequence(new List<Stanza> { S(1, 1), S(9, 777) });
      seq.OnLevelComplete += _ => { };
      seq.Remove(S(9, 777));
      Assert.False(seq.Get().hasValue);
      // After removal, the first draw has no value and each of the next six does.
      Assert.All(Enumerable.Range(0, 6), _ => Assert.Equal("B", seq.Get().value.lines));
    }

    [Fact]
    public void The_tutorial_sequence_picks_from_its_list_and_is_empty_without_one() {
      // A sequence built without a list has nothing to give.
      Assert.False(new SimpleStanzaSequence().Get().hasValue);
      Assert.Equal(5, new SimpleStanzaSequence(new List<Stanza> { S(5, 0) }).Get().value.id);
    }
  }

  public class StanzaBuilding : World {
    readonly GameController game;
    readonly GameObject ground;

    public StanzaBuilding() {
      game = Game<OddsConfig>();
      ground = new GameObject("GroundAxis");
      // Each prefab's local position is the offset its parts are placed at, so the expected
      // positions below show which prefab was used.
      Prefabs.Stanza = new GameObject("Stanza");
      Prefabs.Boulder = Prefab("Boulder", 0.5f, 1);
      Prefabs.Eagle = Prefab("Eagle", 0.25f, 6);
      Prefabs.Raven = Prefab("Raven", 0, 4);
      Prefabs.Coin = Prefab("Coin", 0.75f, 0);
      Prefabs.Bramble2 = Prefab("Bramble2", 1, 0);
      Prefabs.Bramble3 = Prefab("Bramble3", 1.5f, 0);
      Prefabs.Bramble5 = Prefab("Bramble5", 2.5f, 0);
    }

    static GameObject Prefab(string name, float x, float y) {
      var go = new GameObject(name);
      go.transform.localPosition = new Vector3(x, y, 0);
      return go;
    }

    /// <summary>
    /// Builds stanza 1 from the given line text, placed at x 30 on the test ground.
    /// </summary>
    Entity Build(string lines) => new StanzaFactory(Pool, ground).Create(new Stanza(1, 0, 0, lines), 30);

    /// <summary>
    /// The stanza's part entities, in creation order.
    /// </summary>
    static Entity[] Parts(Entity stanza) =>
      Pool.GetEntities().Where(e => e.hasInStanza && e.inStanza.stanza == stanza).OrderBy(e => e._creationIndex).ToArray();

    float Foot => game.properties.foot;

    [Fact]
    public void Commas_move_later_parts_a_foot_along_and_underscores_place_nothing() {
      var stanza = Build("B_E,,R_");
      Assert.Equal(30, stanza.position.x);
      Assert.Equal(30, stanza.view.gameObject.transform.localPosition.x);
      Assert.Equal(StanzaStatus.Undeveloped, stanza.stanza.status);
      Assert.Equal(3, stanza.stanza.lineWidth);
      var parts = Parts(stanza);
      Assert.Equal(new[] { Prefabs.Boulder, Prefabs.Eagle, Prefabs.Raven }, parts.Select(p => p.prefab.gameObject));
      // Boulder and Eagle sit at their prefab x. Raven follows two commas and so sits two feet
      // along from its prefab x of 0.
      Assert.Equal(new[] { 0.5f, 0.25f, 2 * Foot }, parts.Select(p => p.position.x));
      Assert.Equal(new[] { 1f, 6f, 4f }, parts.Select(p => p.position.y));
      Assert.All(parts, p => Assert.Equal(stanza.stanza.instanceId, p.stanzaDestructId.stanzaId));
      // The stanza's instance id is its entity creation index, and every part carries it for later
      // destruction.
      Assert.Equal(stanza._creationIndex, stanza.stanza.instanceId);
    }

    [Theory]
    [InlineData(",MM", 2, 3)]
    [InlineData(",MMM", 3, 4)]
    [InlineData(",MMMMM", 5, 6)]
    [InlineData(",MMMM", 0, 0)]
    public void A_run_of_brambles_is_one_bramble_of_length_two_three_or_five_else_nothing(string lines, int length, int width) {
      var stanza = Build(lines);
      // Runs of 2, 3 and 5 give widths of 3, 4 and 6 with the leading comma. A run of 4 gives no
      // part and a width of 0.
      Assert.Equal(width, stanza.stanza.lineWidth);
      var parts = Parts(stanza);
      if (length == 0) {
        Assert.Empty(parts);
        return;
      }
      var bramble = Assert.Single(parts);
      Assert.Equal(length == 2 ? Prefabs.Bramble2 : length == 3 ? Prefabs.Bramble3 : Prefabs.Bramble5, bramble.prefab.gameObject);
      Assert.Equal((ObstacleType.Bramble, length), (bramble.obstacle.type, bramble.obstacle.lines));
      // The bramble sits one foot past its prefab x, which is the leading comma's shift.
      Assert.Equal(bramble.prefab.gameObject.transform.localPosition.x + Foot, bramble.position.x);
    }

    [Theory]
    [InlineData(0f, 2)]
    [InlineData(1f, 3)]
    public void Coins_with_a_bang_always_appear_and_a_skipped_coin_does_not_widen_the_stanza(float chance, int placed) {
      OddsConfig.chance = chance;
      // The two banged coins always appear. At chance 0 the plain third coin is skipped and the
      // width stays 2. At chance 1 it appears and the width is 3.
      var stanza = Build("1!,3!!,2");
      var props = game.properties;
      var coins = Parts(stanza);
      Assert.Equal(placed, stanza.stanza.lineWidth);
      Assert.All(coins, c => Assert.Equal(1, c.coin.value));
      // The coins take the low, high and mid heights in order, each is worth 1, and each sits one
      // foot further along from the coin prefab's x of 0.75.
      Assert.Equal(new[] { props.positionLow, props.positionHigh, props.positionMid }.Take(placed), coins.Select(c => c.position.y));
      Assert.Equal(new[] { 0.75f, 0.75f + Foot, 0.75f + 2 * Foot }.Take(placed), coins.Select(c => c.position.x));
    }
  }

  public class StanzaLife : World {
    readonly GameController game;

    public StanzaLife() {
      game = Game<StandardConfig>();
    }

    [Fact]
    public void A_stanza_is_developed_on_entering_the_ground_and_destroyed_once_wholly_past_it() {
      var bounds = AppCon.Instance.CamProps.groundBounds;
      var width = 2 * game.properties.foot;
      var system = Run<StanzaUpdateSystem>();
      var stanza = Pool.CreateEntity().AddStanza(new Stanza(1, 0, 0, "B,B"), StanzaStatus.Undeveloped, 7, 2);
      void At(float x) {
        stanza.ReplacePosition(x, 0, 0);
        system.Execute();
      }
      // The stanza is 0.1 past the right bound, so it stays undeveloped and nothing spawns.
      At(bounds.right + 0.1f);
      Assert.Equal(StanzaStatus.Undeveloped, stanza.stanza.status);
      Assert.False(Pool.isSpawn);
      // Once it is inside the right bound, it is developed and spawning is requested.
      At(bounds.right - 0.1f);
      Assert.Equal(StanzaStatus.Developed, stanza.stanza.status);
      Assert.True(Pool.isSpawn);
      Pool.isSpawn = false;
      // The stanza is two feet wide, so at 0.1 above left minus its width part of it is still over
      // the ground and it survives.
      At(bounds.left - width + 0.1f);
      Assert.Equal(StanzaStatus.Developed, stanza.stanza.status);
      Assert.False(Pool.isSpawn || stanza.isDestroyStanza);
      // Wholly past the left bound, it is marked Destroyed and flagged for destruction.
      At(bounds.left - width - 0.1f);
      Assert.Equal(StanzaStatus.Destroyed, stanza.stanza.status);
      Assert.True(stanza.isDestroyStanza);
      // The instance id 7 and the width 2 stay unchanged throughout.
      Assert.Equal((7, 2), (stanza.stanza.instanceId, stanza.stanza.lineWidth));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void A_destroyed_stanza_takes_its_parts_along_and_reports_whether_it_hit(bool hit) {
      var passed = new List<StanzaPassed>();
      game.events.StanzaPassed.Subscribe(passed.Add);
      var def = new Stanza(4, 1, 2, "BB");
      var stanza = Pool.CreateEntity().AddStanza(def, StanzaStatus.Destroyed, 40, 1);
      if (hit) {
        stanza.ReplaceStanzaStats(true);
      }
      // Parts are tied to a stanza by its instance id, so only the part carrying 40 goes with this
      // stanza and the one carrying 41 stays.
      var mine = Pool.CreateEntity().AddStanzaDestructId(40);
      var other = Pool.CreateEntity().AddStanzaDestructId(41);
      var system = Run<StanzaDestructSystem>();
      stanza.IsDestroyStanza(true);
      system.Execute();
      Assert.True(mine.isDestroy && stanza.isDestroy);
      Assert.False(other.isDestroy);
      var report = Assert.Single(passed);
      // Exactly one StanzaPassed report is published, carrying the definition and whether the
      // stanza was hit.
      Assert.Equal((def, hit), (report.stanza, report.hit));
    }
  }
}
