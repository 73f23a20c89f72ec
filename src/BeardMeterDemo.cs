/*
 * Jitters this object around its starting local position while a shake timer runs, then puts it
 * back.
 */
using UnityEngine;

public class BeardMeterDemo : MonoBehaviour {
  private Vector3 truePosition;

  private float shakeTime;
  private float shakeMagnitude;

  private void Awake() {
    truePosition = transform.localPosition;
  }

  private void Update() {
    if (shakeTime > 0) {
      // The offset lies in the x/y plane with length up to shakeMagnitude; magnitude 0.5 moves it
      // at most 0.5 units.
      var noise = (Vector3) Random.insideUnitCircle;
      transform.localPosition = truePosition + noise * shakeMagnitude;
      shakeTime -= Time.deltaTime;
    } else {
      transform.localPosition = truePosition;
    }
  }

  /// <summary>
  /// A new call replaces the remaining time and magnitude rather than adding to them.
  /// </summary>
  private void Shake(float time, float magnitude) {
    shakeTime = time;
    shakeMagnitude = magnitude;
  }
}
