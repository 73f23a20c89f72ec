using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Meta {
  /// <summary>
  /// Loads the game's scenes by build index (Scene's values) over the base scene, which stays.
  /// </summary>
  public class SceneCon : MonoBehaviour {
    public event Action<Scene> BeforeSceneLoad;
    public event Action<Scene> AfterSceneLoad;

    /// <summary>
    /// The load in progress, else null.
    /// </summary>
    public AsyncOperation Loading { get; private set; }

    public void Enter(Scene scene) {
      if (BeforeSceneLoad != null) BeforeSceneLoad(scene);
      Loading = SceneManager.LoadSceneAsync((int) scene);
      StartCoroutine(AwaitLoad(scene, Loading));
    }

    IEnumerator AwaitLoad(Scene scene, AsyncOperation load) {
      while (!load.isDone) yield return null;
      if (Loading == load) Loading = null;
      if (AfterSceneLoad != null) AfterSceneLoad(scene);
    }

    /// <summary>
    /// The loaded scenes other than the base scene.
    /// </summary>
    public List<UnityEngine.SceneManagement.Scene> GetLoaded() {
      var loaded = new List<UnityEngine.SceneManagement.Scene>();
      for (var i = 0; i < SceneManager.sceneCount; i++) {
        var s = SceneManager.GetSceneAt(i);
        if (s.buildIndex != (int) Scene.Base) loaded.Add(s);
      }
      return loaded;
    }

    /// <summary>
    /// Raises AfterSceneLoad for the scenes already loaded when the app started in one of them.
    /// </summary>
    public void TriggerAfterSceneLoad() {
      foreach (var s in GetLoaded()) {
        if (AfterSceneLoad != null) AfterSceneLoad((Scene) s.buildIndex);
      }
    }
  }
}
