/*
 * Tests the input layers from the bottom up. Control latches turn key or button presses into
 * per-frame down, held and up edges. The touch gesture trigger classifies drags and releases. The
 * player state machine reads the latches once per tick to choose run, jump, roll, chop, throw or
 * fall, and queues presses made during a move. The jumping system launches the player and cuts the
 * jump at a break height. The state and jump tests drive systems directly through Execute, so the
 * order of latch updates, press calls and Execute decides what each tick sees.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using LorveRo.Game.Configurations;
using LorveRo.Meta;
using Player;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using Utils;
using Xunit;

namespace Rules {
  public class Latches : World {
    /// <summary>
    /// Steps the latch n frames and records its state string after each Update. The string shows D
    /// for down, H for held and U for up, with - for off.
    /// </summary>
    static string[] Frames(ControlLatch latch, int n) =>
      Enumerable.Range(0, n).Select(_ => { latch.Update(); return latch.ToString(); }).ToArray();

    [Fact]
    public void A_press_reads_down_then_held_and_its_release_up_for_one_frame() {
      var latch = new ControlLatch();
      latch.PressDown();
      // Down shows only on the first Update after PressDown, and later frames read held until the
      // release.
      Assert.Equal(new[] { "D--", "-H-", "-H-" }, Frames(latch, 3));
      latch.PressUp();
      // Up lasts exactly one Update and then the latch reads fully off.
      Assert.Equal(new[] { "--U", "---" }, Frames(latch, 2));
    }

    [Fact]
    public void A_tap_within_a_frame_reads_down_and_up_together_and_never_held() {
      var latch = new ControlLatch();
      // A press and release between two Updates gives both edges in the same frame and never shows
      // held.
      latch.PressDownUp();
      Assert.Equal(new[] { "D-U", "---" }, Frames(latch, 2));
    }

    [Fact]
    public void Disabling_releases_a_held_control_and_ignores_presses_until_enabled() {
      var latch = new ControlLatch();
      latch.PressDown();
      Frames(latch, 1);
      latch.SetEnabled(false);
      latch.PressDown();
      // Disabling while held produces a release on the next frame, and the PressDown made while
      // disabled is dropped.
      Assert.Equal(new[] { "--U", "---" }, Frames(latch, 2));
      latch.SetEnabled(true);
      latch.PressDown();
      // Re-enabling accepts presses again, starting from a fresh down edge.
      Assert.Equal(new[] { "D--" }, Frames(latch, 1));
    }

    [Fact]
    public void Bound_keys_press_and_release_the_latch() {
      Base();
      var latch = new ControlLatch(new[] { KeyCode.W, KeyCode.UpArrow });
      // Only the second bound key is pressed, yet it drives the latch. An engine step must run
      // before Update can see the key state.
      Engine.PressKey(KeyCode.UpArrow);
      Engine.Step(0.02f);
      Assert.Equal(new[] { "D--" }, Frames(latch, 1));
      Engine.Step(0.02f);
      Assert.Equal(new[] { "-H-" }, Frames(latch, 1));
      Engine.ReleaseKey(KeyCode.UpArrow);
      Engine.Step(0.02f);
      Assert.Equal(new[] { "--U" }, Frames(latch, 1));
    }
  }

  public class Gestures : World {
    readonly TouchGestureTrigger region;
    readonly List<TouchGestureType> seen = new List<TouchGestureType>();

    public Gestures() {
      Base();
      // 1920x1080: a swipe needs 1080 / 24 = 45 px.
      region = new GameObject("Region").AddComponent<TouchGestureTrigger>();
      region.OnTouchGestureAsObservable().Subscribe(g => seen.Add(g.type));
      // Every test begins with a press at (500, 500), so the first recorded gesture is always
      // TouchBegin.
      region.OnPointerDown(At(0, 0));
    }

    /// <summary>
    /// Builds pointer data pressed at (500, 500) whose current position is offset by (dx, dy).
    /// </summary>
    static PointerEventData At(float dx, float dy) =>
      new PointerEventData { pointerId = 0, pressPosition = new Vector2(500, 500), position = new Vector2(500 + dx, 500 + dy) };

    [Theory]
    [InlineData(100, 0, TouchGestureType.SwipeRight)]
    [InlineData(-100, 30, TouchGestureType.SwipeLeft)]
    [InlineData(0, 100, TouchGestureType.SwipeUp)]
    [InlineData(30, -100, TouchGestureType.SwipeDown)]
    [InlineData(100, 40, null)]
    [InlineData(40, 100, null)]
    [InlineData(40, 10, null)]
    public void A_drag_swipes_once_three_times_longer_on_one_axis_and_past_the_minimum(float dx, float dy, TouchGestureType? swipe) {
      // 100 against 30 is more than three times and past the 45 px minimum, so it swipes. 100
      // against 40 is only 2.5 times. 40 against 10 is four times but under 45 px. Neither of
      // those swipes.
      region.OnDrag(At(dx, dy));
      var expected = new List<TouchGestureType> { TouchGestureType.TouchBegin };
      if (swipe.HasValue) {
        expected.Add(swipe.Value);
      }
      Assert.Equal(expected, seen);
    }

    [Fact]
    public void A_press_swipes_at_most_once_and_its_release_then_says_nothing() {
      region.OnDrag(At(100, 0));
      // A second drag that would count as a swipe down adds nothing once this press has swiped,
      // and the release then adds neither a tap nor an end.
      region.OnDrag(At(0, -200));
      region.OnPointerUp(At(0, -200));
      Assert.Equal(new[] { TouchGestureType.TouchBegin, TouchGestureType.SwipeRight }, seen);
    }

    [Theory]
    [InlineData(10, 5, TouchGestureType.Tap)]
    [InlineData(100, 100, TouchGestureType.TouchEnd)]
    public void A_release_near_the_press_is_a_tap_and_after_a_diagonal_drag_a_touch_end(float dx, float dy, TouchGestureType end) {
      // The offset (10, 5) stays near the press and reads as a tap. The offset (100, 100) is
      // diagonal, so it never swipes and ends as a touch end.
      region.OnDrag(At(dx, dy));
      region.OnPointerUp(At(dx, dy));
      Assert.Equal(new[] { TouchGestureType.TouchBegin, end }, seen);
    }
  }

  public class PlayerStates : World {
    readonly GameController game;
    readonly InputAdapter input;
    readonly Entity player;
    readonly Systems states;
    readonly List<Maybe<PlayerAction>> queued = new List<Maybe<PlayerAction>>();

    public PlayerStates() {
      // Sets up a running player with vertical velocity 1 and the throw control enabled, and
      // records every action the machine queues.
      game = Game<StandardConfig>();
      input = game.input;
      input.Throw.SetEnabled(true);
      player = Pool.CreateEntity().AddVelocity(0, 1);
      player.AddPlayerState(State.Run, State.Run, new PlayerStateMachine(Pool));
      states = Run<PlayerStateSystem>();
      game.events.QueuedAction.Subscribe(queued.Add);
    }

    /// <summary>
    /// Any name other than Jump, Roll or Chop maps to the throw latch.
    /// </summary>
    ControlLatch Latch(string name) =>
      name == "Jump" ? input.Jump : name == "Roll" ? input.Roll : name == "Chop" ? input.Chop : input.Throw;

    /// <summary> One frame: the given controls go down, the latches publish, the machine ticks. </summary>
    State Tick(params string[] pressed) {
      foreach (var name in pressed) {
        Latch(name).PressDown();
      }
      // All four latches update every tick. A control pressed in an earlier tick and not released
      // therefore reads held here, not down.
      foreach (var latch in new[] { input.Jump, input.Roll, input.Chop, input.Throw }) {
        latch.Update();
      }
      states.Execute();
      return player.playerState.current;
    }

    [Theory]
    [InlineData("Jump Roll", State.Jump)]
    [InlineData("Roll Chop", State.Roll)]
    [InlineData("Chop Throw", State.Chop)]
    [InlineData("Throw", State.Throw)]
    [InlineData("", State.Run)]
    public void From_running_jump_beats_roll_beats_chop_beats_throw(string pressed, State next) {
      // Splitting an empty string with RemoveEmptyEntries gives no names, so nothing is pressed
      // and the player keeps running.
      Assert.Equal(next, Tick(pressed.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)));
    }

    [Fact]
    public void During_a_move_roll_beats_chop_beats_throw_beats_jump_and_the_queued_move_follows_a_transition() {
      Assert.Equal(State.Chop, Tick("Chop"));
      // While the chop plays, presses only queue. Jump with Throw queues Throw, and the next
      // tick's Roll with Jump replaces it with Roll.
      Assert.Equal(State.Chop, Tick("Jump", "Throw"));
      Assert.Equal(State.Chop, Tick("Roll", "Jump"));
      Assert.Equal(State.Chop, Tick());
      // Clearing the chopping flag ends the move. Two RunTransition ticks follow, and then the
      // queued Roll starts and sets the rolling flag.
      Pool.isChopping = false;
      Assert.Equal(new[] { State.RunTransition, State.RunTransition, State.Roll }, new[] { Tick(), Tick(), Tick() });
      Assert.True(Pool.isRolling);
      // The expected queue log is Throw, then Roll, then two Empty entries.
      Assert.Equal(new[] { "Just(Throw)", "Just(Roll)", "Empty", "Empty" }, queued.Select(q => q.ToString()));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void A_queued_jump_fires_after_the_move_only_while_jump_is_still_held(bool held) {
      Assert.Equal(State.Roll, Tick("Roll"));
      // Roll is released so that it is not still held later. The Jump press then lands mid-roll
      // and can only queue.
      input.Roll.PressUp();
      Tick("Jump");
      if (!held) {
        input.Jump.PressUp();
      }
      Assert.Equal(State.Roll, Tick());
      Pool.isRolling = false;
      var after = new[] { Tick(), Tick(), Tick() };
      // When Jump is still held, the queued jump fires after two transition ticks. When it was
      // released, the player just runs and nothing fires.
      Assert.Equal(held ? new[] { State.RunTransition, State.RunTransition, State.Jump } : new[] { State.Run, State.Run, State.Run }, after);
      // Either way, the last queued value published is Empty.
      Assert.Equal("Empty", queued.Last().ToString());
    }

    [Fact]
    public void A_jump_holds_while_pressed_is_released_early_falls_after_the_apex_and_lands_when_falling_stops() {
      var landings = 0;
      game.events.PlayerLand.Subscribe(_ => landings++);
      Assert.Equal(State.Jump, Tick("Jump"));
      Assert.Equal(State.Jump, Tick());
      // A held jump keeps the jumping marker switched on.
      Assert.True(Pool.jumping.on);
      input.Jump.PressUp();
      Assert.Equal(State.Jump, Tick());
      Assert.False(Pool.jumping.on);
      // Zero vertical velocity is treated as the apex. The next tick moves to Fall and marks the
      // jumping entity for destruction.
      player.ReplaceVelocity(0, 0);
      Assert.Equal(State.Fall, Tick());
      Assert.True(Pool.jumpingEntity.isDestroy);
      // While still descending at -3, the player stays in Fall and no landing fires.
      player.ReplaceVelocity(0, -3);
      Assert.Equal(State.Fall, Tick());
      Assert.Equal(0, landings);
      player.ReplaceVelocity(0, 0);
      // Velocity returning to zero during a fall counts as the landing: the state goes back to Run
      // and PlayerLand fires once.
      Assert.Equal(State.Run, Tick());
      Assert.Equal(1, landings);
    }
  }

  public class Jumping : World {
    readonly Systems jumping;
    readonly Entity player;

    public Jumping() {
      Game<StandardConfig>();
      // Break height: minJumpHeight 2 - remJumpHeight 1 = 1.
      player = Pool.SetPlayer(20, 8, 5).AddPosition(0, 0, 0).AddVelocity(0, 0);
      jumping = Run<JumpingSystem>();
      Pool.SetJumping(true);
      // Switching jumping on and running one pass launches the player, as the next test's first
      // check of 20 shows.
      jumping.Execute();
    }

    /// <summary>
    /// Puts the player at height y, optionally sets its vertical speed, and then runs one jumping
    /// pass.
    /// </summary>
    void Frame(float y, float? vy = null) {
      player.ReplacePosition(0, y, 0);
      if (vy.HasValue) {
        player.ReplaceVelocity(0, vy.Value);
      }
      jumping.Execute();
    }

    [Fact]
    public void A_press_launches_at_max_velocity_and_an_early_release_cuts_to_rem_velocity_at_the_break_height() {
      Assert.Equal(20, player.velocity.y);
      Pool.ReplaceJumping(false);
      // At height 0.5 the player is below the break height of 1, so the released jump keeps speed
      // 20 and its marker.
      Frame(0.5f);
      Assert.Equal(20, player.velocity.y);
      Assert.False(Pool.jumpingEntity.isDestroy);
      // At the break height the speed drops to 5 and the marker is destroyed.
      Frame(1f);
      Assert.Equal(5, player.velocity.y);
      Assert.True(Pool.jumpingEntity.isDestroy);
    }

    [Fact]
    public void A_held_jump_is_never_cut() {
      // Still pressed at height 4 with speed 12, nothing is cut and the marker stays.
      Frame(4, 12);
      Assert.Equal(12, player.velocity.y);
      Assert.False(Pool.jumpingEntity.isDestroy);
    }

    [Fact]
    public void A_release_when_already_slower_than_rem_velocity_ends_the_jump_uncut() {
      Pool.ReplaceJumping(false);
      // A release at speed 3, already under the cut speed of 5, ends the jump at once. Later
      // frames leave the speed at 3 instead of raising it.
      Frame(0.5f, 3);
      Assert.True(Pool.jumpingEntity.isDestroy);
      Frame(1.5f);
      Assert.Equal(3, player.velocity.y);
    }

    [Fact]
    public void After_the_jump_marker_is_gone_the_next_press_launches_again() {
      Frame(0, -2);
      // The marker is destroyed and one pass runs so that it is gone before the next press.
      Pool.DestroyEntity(Pool.jumpingEntity);
      jumping.Execute();
      Pool.SetJumping(true);
      jumping.Execute();
      // The fresh press launches at 20 again.
      Assert.Equal(20, player.velocity.y);
    }
  }
}
