/*
 * Shows an error message chosen by kind. On okay it either closes the character dialog or goes
 * back to the main menu, depending on stayHere.
 */
using Assets.Scripts.Utils;
using Meta;
using UnityEngine;
using UnityEngine.UI;

namespace LorveRo.Meta {
  public class CharacterErrorDialog : MonoBehaviour {
    [Header("References")]
    public CharacterUI characterUi;
    public Button okay;
    public Text messageDisplay;
    [Header("Messages")]
    public string genericError =
      "Something went wrong.|Sorry about that!";
    public string connectError =
      "Sorry, we have to be|connected to the network to do that.";
    public bool stayHere = true;

    public enum Message {
      Generic,
      Connection
    }

    /// <summary>
    /// Write-only: setting it updates the text at once, and an unknown value shows an empty
    /// message.
    /// </summary>
    public Message ErrorMessage {
      set { messageDisplay.text = SelectMessage(value).PipeBreak(); }
    }

    void Awake() {
      okay.onClick.AddListener(GotoOkay);
    }

    void GotoOkay() {
      if (stayHere)
        characterUi.CloseDialog(false);
      else
        AppCon.Instance.Scenes.Enter(Scene.MainMenu);
    }

    string SelectMessage(Message message) {
      switch (message) {
        case Message.Generic:
          return genericError;
        case Message.Connection:
          return connectError;
      }
      return string.Empty;
    }
  }
}
