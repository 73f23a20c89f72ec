/*
 * Root of the app, reached through the static Instance. Awake registers a serialization surrogate
 * and publishes Instance. It then attaches or reuses the service components and starts the
 * synchronous asset load. Start waits for that load and for the settings, PlayFab, catalog and
 * inventory loads, all within 20 seconds. It then either enters the main menu or finishes the
 * scene already loaded. A failure or timeout logs the error and shows the error dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Meta {
  public class AppCon : MonoBehaviour {
    [Header("References")]
    public AudioSource sfx;
    public Meta.UI.LoadingUi loadingUi;
    public LorveRo.Meta.UI.ErrorDialog errorDialog;
    public LorveRo.Meta.UI.SettingsDialog settingsDialog;
    public LorveRo.Meta.UI.ConfirmDialog confirmDialog;
    public LorveRo.Meta.ConsoleDialog consoleDialog;
    public MusicCon music;

    private IObservable<Unit> syncLoad;
    private bool bootstrap;
    private string _version;
    public bool playFabEnabled = true;

    public static AppCon Instance { get; private set; }

    public LorveRo.Meta.Analytics Analytics { get; private set; }
    public Assets.Scripts.Meta.AppEvents Events { get; private set; }

    public LorveRo.Meta.Catalog CatalogBroker { get; private set; }
    public LorveRo.Meta.Inventory InventoryBroker { get; private set; }
    public LorveRo.Meta.SettingsBroker SettingsBroker { get; private set; }
    public LorveRo.Meta.SessionBroker SessionBroker { get; private set; }

    public SceneCon Scenes { get; private set; }
    public CameraProperties CamProps { get; private set; }
    public LorveRo.Meta.Console Console { get; private set; }

    void Awake() {
      Debug.Log("Version " + Version());
      // Draws 100000 indexes with RandomIndex from a four-element array and logs any outside 0 to
      // 3.
      var a = new int[] {1, 2, 3, 4};
      for (var i = 0; i < 100000; i++) {
        var v = a.RandomIndex();
        if (v > 3 || v < 0) {
          Debug.Log(v);
        }
      }
      // The Color32 surrogate is registered before the services below are created, so disk
      // persistence can serialize Color32 fields.
      InitDiskPersistence();
      // Instance is set before the services are added, so they can already reach AppCon.Instance.
      Instance = this;
      Analytics = this.GetOrCreateComponent<LorveRo.Meta.Analytics>();
      Events = this.GetOrCreateComponent<Assets.Scripts.Meta.AppEvents>();
      CatalogBroker = this.GetOrCreateComponent<LorveRo.Meta.Catalog>();
      InventoryBroker = this.GetOrCreateComponent<LorveRo.Meta.Inventory>();
      SettingsBroker = this.GetOrCreateComponent<LorveRo.Meta.SettingsBroker>();
      SessionBroker = this.GetOrCreateComponent<LorveRo.Meta.SessionBroker>();
      Scenes = this.GetOrCreateComponent<SceneCon>();
      // Needs a main camera at Awake; its position at that moment becomes the camera center.
      CamProps = new CameraProperties(Camera.main.transform.position);
      Console = this.GetOrCreateComponent<LorveRo.Meta.Console>();

      // With no scene loaded, this is a cold start: asset loading is scheduled on the main thread
      // and the main menu follows. With a scene already loaded, assets load at once and Start only
      // raises AfterSceneLoad.
      bootstrap = Scenes.GetLoaded().Count == 0;
      if (bootstrap) {
        syncLoad = Observable.Start(SynchronousLoad, Scheduler.MainThread);
      } else {
        SynchronousLoad();
        syncLoad = Observable.ReturnUnit();
      }
    }

    void Start() {
      Console.Log("version", "Version: " + Version());
      Console.Log("version", "OS: " + SystemInfo.operatingSystem);
      Console.Log("version", "Model: " + SystemInfo.deviceModel);
      // The loading screen is shown before every scene load and hidden after it.
      Scenes.BeforeSceneLoad += loadingUi.Show;
      Scenes.AfterSceneLoad += loadingUi.Hide;

      // Initialize persisted data.
      new Utils.UniRxOperators.WhenAllHoldErrorsObservable(new IObservable<Unit>[] {
          syncLoad,
          SettingsBroker.TryLoad(),
          LorveRo.Meta.PlayFabInit.TryLoad(playFabEnabled),
          CatalogBroker.TryLoad(),
          InventoryBroker.TryLoad()
        })
          .Timeout(TimeSpan.FromSeconds(20))
          .ObserveOnMainThread()
          .Subscribe(
            _ => {
              // Runs once all five loads have finished.
              if (bootstrap) {
                Scenes.Enter(Scene.MainMenu);
              } else {
                Scenes.TriggerAfterSceneLoad();
              }
            }, ex => {
              // A TimeoutException after 20 seconds also comes here.
              Console.Log("startup", ex.ToString());
              LorveRo.Meta.Analytics.LogPlayerError(
                new LorveRo.Meta.PlayerErrorLog("N/A", "Startup Error", new Dictionary<string, object>() {
                  { "exception", ex.ToString() }
                }));
              errorDialog.Show("Something went wrong, sorry. If the problem persists, please contact|support at support.example", null);
      });
    }

    private static void SynchronousLoad() {
      Prefabs.Load();
      SFX.Load();
      Texts.Load();
      DOTween.Init();
    }

    private static void InitDiskPersistence() {
      Assets.Scripts.Utils.DiskPersistenceHelper.SurrogateSelector.AddSurrogate(
        typeof(Color32), Assets.Scripts.Utils.DiskPersistenceHelper.AllContexts,
        new Color32SerializationSurrogate());
    }

    public string Version() {
      // The parsed version is computed once and cached.
      return _version ?? (_version = ParseVersion(Application.version));
    }

    /// <summary>
    /// Formats the first run of seven digits as 1, 2, 2 and 2 digits, and int.Parse drops leading
    /// zeros: "1020304" becomes "1.2.3b4" and "1234567" becomes "1.23.45b67". Null returns null,
    /// and text without such a run is returned unchanged.
    /// </summary>
    public static string ParseVersion(string version) {
      if (version == null) return version;
      if (System.Text.RegularExpressions.Regex.IsMatch(version, "(\\d)(\\d\\d)(\\d\\d)(\\d\\d)")) {
        var matches = System.Text.RegularExpressions.Regex.Matches(version, "(\\d)(\\d\\d)(\\d\\d)(\\d\\d)");
        return int.Parse(matches[0].Groups[1].Value)
               + "." + int.Parse(matches[0].Groups[2].Value)
               + "." + int.Parse(matches[0].Groups[3].Value)
               + "b" + int.Parse(matches[0].Groups[4].Value);
      } else {
        return version;
      }
    }
  }
}
