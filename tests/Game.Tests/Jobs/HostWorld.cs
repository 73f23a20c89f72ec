using System;
using System.IO;
using System.Linq;
using Entitas;
using Host;
using LorveRo.Meta;
using Console = System.Console;
using Meta;
using PlayFab;
using UniRx;
using UnityEngine;
using Xunit;

namespace Jobs {
  /// <summary>
  /// Base of the job tests: the world as the host builds it (Program.Boot), on a fresh server, a
  /// fresh data folder and a seeded random; input goes through Program.Run.
  /// </summary>
  public abstract class HostWorld : IDisposable {
    /// <summary> The game's Resources folder (stanzas and the bundled catalog). </summary>
    protected static readonly string Resources = Path.Combine(AppContext.BaseDirectory, "Resources");
    protected readonly string Data = Directory.CreateTempSubdirectory("jobs").FullName;

    protected HostWorld() {
      Engine.ResourcesFolder = Resources;
      PlayFabServer.Reset();
      UnityEngine.Random.InitState(7);
    }

    public void Dispose() {
      Engine.Reset();
      Engine.ResourcesFolder = Resources;
      Directory.Delete(Data, true);
    }

    protected static string Device => SystemInfo.deviceUniqueIdentifier;
    protected static Pool Pool => GameController.Instance.gamePool.Pool;
    protected static Settings Settings => AppCon.Instance.SettingsBroker.Current.Value;

    protected static CatalogInfo Catalog() {
      var catalog = default(CatalogInfo);
      AppCon.Instance.CatalogBroker.CatalogInfo.Subscribe(c => catalog = c);
      return catalog;
    }

    protected void Boot(string toolScene = null) => Program.Boot(toolScene, Data);

    /// <summary> Runs host commands; one the host refuses ("? ...") fails the test. </summary>
    protected static void Run(params string[] lines) {
      foreach (var line in lines) Assert.DoesNotContain("\n? ", "\n" + Logged(() => Program.Run(line)));
    }

    /// <summary> What the work printed (the game's log), printed again. </summary>
    protected static string Logged(Action work) {
      var output = Console.Out;
      var captured = new StringWriter();
      Console.SetOut(captured);
      try {
        work();
      } finally {
        Console.SetOut(output);
      }
      Console.Write(captured);
      return captured.ToString();
    }

    /// <summary> The text the named object shows on screen, or null. </summary>
    protected static string Shown(string name) =>
      Program.Screen().Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();

    /// <summary> Steps frames until done, for at most that many seconds; true when done. </summary>
    protected static bool WaitFor(Func<bool> done, float seconds) {
      for (var end = Engine.Clock + seconds; !done(); Program.Wait(Program.Delta))
        if (Engine.Clock > end) return false;
      return true;
    }

    /// <summary> From the main menu to a standard run: the tutorial toggled off, then Play. </summary>
    protected static void PlayStandard() {
      Run("click TutorialToggle", "click PlayButton");
      Assert.True(WaitFor(() => GameController.Instance != null && Pool.playerEntity != null, 2f));
    }

    /// <summary> Leaves the runner to the obstacles until the game-over screen shows. </summary>
    protected static void RunToGameOver() {
      Assert.True(WaitFor(() => GameController.Instance != null, 2f));
      Assert.True(WaitFor(() => GameController.Instance == null && Shown("FinalScore") != null, 60f));
    }

    /// <summary>
    /// Plays the runner until done: as each obstacle comes near the runner's front (x 0.75), the
    /// key it needs (jump a boulder, hold jump over brambles, roll under a bird, chop a tree).
    /// </summary>
    protected static bool Steer(Func<bool> done, float seconds) {
      BoxCollider2D handled = null;
      var release = -1f;
      for (var end = Engine.Clock + seconds; !done(); ) {
        if (Engine.Clock > end) return false;
        if (release >= 0 && Engine.Clock >= release) {
          release = -1;
          Run("release W");
          continue;
        }
        var next = GameController.Instance == null ? default : Pool.GetGroup(GameMatcher.Obstacle).GetEntities()
          .Where(e => e.hasView)
          .Select(e => (e.obstacle.type, box: e.view.gameObject.GetComponentInChildren<BoxCollider2D>()))
          .Where(o => o.box != null && o.box.enabled && o.box.bounds.max.x > -0.75f)
          .OrderBy(o => o.box.bounds.min.x).FirstOrDefault();
        var gap = next.box == null || next.box == handled ? float.MaxValue : next.box.bounds.min.x - 0.75f;
        var command = next.type switch {
          ObstacleType.Boulder or ObstacleType.BouncingBoulder when gap < 5 => "key W",
          ObstacleType.Bramble when gap < 4 => "hold W",
          ObstacleType.Raven or ObstacleType.Eagle when gap < 2 => "key S",
          ObstacleType.FallenTree when gap < 6 => "key D",
          _ => null
        };
        if (command == null) {
          Program.Wait(Program.Delta);
          continue;
        }
        handled = next.box;
        if (command == "hold W") release = Engine.Clock + 0.6f;
        Run(command);
      }
      return true;
    }
  }
}
