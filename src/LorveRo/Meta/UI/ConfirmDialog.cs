using UnityEngine;

namespace LorveRo.Meta.UI {
  /// <summary>
  /// Referenced by AppCon; nothing asks it anything yet.
  /// </summary>
  public class ConfirmDialog : MonoBehaviour {
  }
}
