using Meta;
using UnityEngine;
using UnityEngine.UI;

namespace LorveRo.Meta.UI {
  /// <summary>
  /// The settings screen. Opened by activating its object; the slider saves the music volume.
  /// </summary>
  public class SettingsDialog : MonoBehaviour {
    [Header("References")]
    public Slider musicVolume;
    public Button close;

    void Awake() {
      close.onClick.AddListener(() => gameObject.SetActive(false));
      musicVolume.onValueChanged.AddListener(SaveVolume);
    }

    void OnEnable() {
      musicVolume.value = AppCon.Instance.SettingsBroker.MusicVolume.Value;
    }

    void SaveVolume(float volume) {
      var broker = AppCon.Instance.SettingsBroker;
      // Showing the saved value is no change, and settings not yet loaded have nothing to keep.
      if (volume == broker.MusicVolume.Value || !broker.Current.HasValue) return;
      broker.Save(broker.Current.Value.Transform(b => b.SetMusicVolume(volume)));
    }
  }
}
