using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Utils;
using Entitas;
using LorveRo.Game.Configurations;
using LorveRo.Meta.UI;
using Meta;
using Meta.UI;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

namespace Rules {
  /// <summary>
  /// Base of the rule tests: each test starts on a fresh engine, server, game pool and data folder.
  /// </summary>
  public abstract class World : IDisposable {
    static readonly string resources = Engine.ResourcesFolder;
    readonly List<Systems> systems = new List<Systems>();
    readonly string data = Directory.CreateTempSubdirectory("rules").FullName;

    protected World() {
      Engine.Reset();
      Engine.ResourcesFolder = resources;
      PlayFabServer.Reset();
      Pools.game.DestroyAllEntities();
      Application.persistentDataPath = data;
      // Every AppCon adds this surrogate, and a selector takes a type only once per process.
      DiskPersistenceHelper.SurrogateSelector.RemoveSurrogate(typeof(Color32), DiskPersistenceHelper.AllContexts);
    }

    public void Dispose() {
      systems.ForEach(s => s.DeactivateReactiveSystems());
      // Left empty, as a finished game leaves it, for the tests that play through the host.
      Pools.game.DestroyAllEntities();
      Engine.Reset();
      Directory.Delete(data, true);
    }

    protected static Pool Pool => Pools.game;

    /// <summary> The system on Pools.game, initialized, as GamePool joins it. </summary>
    protected Systems Run<T>() where T : ISystem, new() {
      var s = new Systems().Add(Pool.CreateSystem<T>());
      s.Initialize();
      systems.Add(s);
      return s;
    }

    /// <summary> Loads the base scene with what build makes; the main menu is an empty scene. </summary>
    protected static void Base(Action build = null) {
      Engine.RegisterScene(0, "Base", build ?? (() => { }));
      Engine.RegisterScene(1, "MainMenu", () => { });
      Engine.LoadBase();
    }

    /// <summary> The base scene with a main camera and AppCon, its loading panel and error dialog. </summary>
    protected static AppCon App() {
      AppCon app = null;
      Base(() => {
        new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
        app = new GameObject("App").AddComponent<AppCon>();
        app.loadingUi = new GameObject("Loading").AddComponent<LoadingUi>();
        var dialog = new GameObject("ErrorDialog");
        dialog.SetActive(false);
        app.errorDialog = dialog.AddComponent<ErrorDialog>();
        app.errorDialog.messageDisplay = dialog.AddComponent<Text>();
        app.errorDialog.okay = dialog.AddComponent<Button>();
      });
      return app;
    }

    /// <summary> AppCon and a GameController (Instance, events, input) that is never stepped. </summary>
    protected static GameController Game<TConfig>() where TConfig : BaseConfig {
      App();
      var go = new GameObject("Game");
      go.AddComponent<TConfig>();
      var input = go.AddComponent<InputAdapter>();
      var game = go.AddComponent<GameController>();
      game.input = input;
      return game;
    }
  }
}
