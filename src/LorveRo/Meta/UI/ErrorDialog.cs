using System;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace LorveRo.Meta.UI {
  /// <summary>
  /// A message over everything, with one button that closes it.
  /// </summary>
  public class ErrorDialog : MonoBehaviour {
    [Header("References")]
    public Text messageDisplay;
    public Button okay;

    private Action then;

    void Awake() {
      okay.onClick.AddListener(Close);
    }

    /// <summary>
    /// '|' in the message breaks the line. then runs once the dialog is closed.
    /// </summary>
    public void Show(string message, Action then = null) {
      this.then = then;
      messageDisplay.text = message.PipeBreak();
      gameObject.SetActive(true);
    }

    void Close() {
      gameObject.SetActive(false);
      var after = then;
      then = null;
      if (after != null) after();
    }
  }
}
