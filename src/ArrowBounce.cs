/*
 * Plays a looping vertical bounce on this transform, plus two paused punch rotations that ShakeIt
 * replays to tilt it one way or the other. Awake builds all three sequences, OnEnable restarts the
 * bounce from the start, and OnDestroy kills all three.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowBounce : MonoBehaviour {
  private Sequence animBounce, animShakeDown, animShakeUp;

  void Awake() {
    animBounce = DOTween.Sequence()
                        .Append(transform.DOLocalMoveY(3f, .5f)
                                         .SetEase(Ease.OutExpo))
                        .Append(transform.DOLocalMoveY(2.5f, 0.75f)
                                         .SetEase(Ease.OutBounce))
                        .AppendInterval(0.75f)
                        .SetLoops(-1);
    // SetAutoKill(false) keeps this sequence alive after it finishes so Restart can replay it, and
    // Pause stops it playing as soon as it is built.
    animShakeDown = DOTween.Sequence().SetAutoKill(false).Pause()
                           .Append(
                             transform.DOPunchRotation(new Vector3(
                               0f, 0f, 15f), 0.15f, 20, 0.5f));
    animShakeUp = DOTween.Sequence().SetAutoKill(false).Pause()
                         .Append(
                           transform.DOPunchRotation(new Vector3(
                             0f, 0f, -15f), 0.15f, 20, 0.5f));
  }

  void OnEnable() {
    animBounce.Restart(true);
  }

  void OnDestroy() {
    animBounce.Kill();
    animShakeDown.Kill();
    animShakeUp.Kill();
  }
  /// <summary>
  /// A positive direction plays the +15 degree punch; zero or a negative value plays the -15 degree
  /// one.
  /// </summary>
  public void ShakeIt(float direction) {
    if (direction > 0)
      animShakeDown.Restart(true);
    else
      animShakeUp.Restart(true);
  }
}
