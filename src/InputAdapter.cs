/*
 * Owns the four player controls as ControlLatches bound to WASD and the arrow keys, feeds them
 * from touch gesture triggers, and updates each once per frame. Taps drive Jump, while swipes
 * down, up and right pulse Roll, Throw and Chop. Game over disables every control, and the
 * subscriptions end with this component via AddTo.
 */
using UnityEngine;
using UniRx;
using Meta;
using LorveRo.Meta;

public class InputAdapter : MonoBehaviour {
    public TouchGestureTrigger tapRegion;
    public TouchGestureTrigger swipeRegion;

    public ControlLatch Jump { get; private set; }
    public ControlLatch Roll { get; private set; }
    public ControlLatch Chop { get; private set; }
    public ControlLatch Throw { get; private set; }

    private void Awake() {
        Jump = new ControlLatch(new[] { KeyCode.W, KeyCode.UpArrow });
        Roll = new ControlLatch(new[] { KeyCode.S, KeyCode.DownArrow });
        Chop = new ControlLatch(new[] { KeyCode.D, KeyCode.RightArrow });
        Throw = new ControlLatch(new[] { KeyCode.A, KeyCode.LeftArrow });

        EnableInputs();
    }

    void Start() {
        AppCon.Instance.Events.gameOver
            .Do(_ => DisableInputs())
            .Subscribe()
            .AddTo(this);

        tapRegion.OnTouchGestureAsObservable()
            .Subscribe(OnTap)
            .AddTo(this);

        swipeRegion.OnTouchGestureAsObservable()
            .Subscribe(OnSwipe)
            .AddTo(this);
    }

    public void EnableInputs() {
        Jump.SetEnabled(true);
        Roll.SetEnabled(true);
        Chop.SetEnabled(true);
        // Throw is left disabled here, so its key and swipe requests are ignored.
        Throw.SetEnabled(false);
    }

    public void DisableInputs() {
        Jump.SetEnabled(false);
        Roll.SetEnabled(false);
        Chop.SetEnabled(false);
        Throw.SetEnabled(false);
    }

    void Update() {
        // Each latch polls its keys and then latches pending requests, so touch presses made since
        // the last frame show up as Down or Up now.
        Jump.Update();
        Roll.Update();
        Chop.Update();
        Throw.Update();
    }

    /// <summary>
    /// A touch beginning presses jump and any other gesture releases it, so holding the region
    /// keeps Jump held.
    /// </summary>
    private void OnTap(TouchGesture gesture) {
        if (gesture.type == TouchGestureType.TouchBegin) {
            Jump.PressDown();
        } else {
            Jump.PressUp();
        }
    }

    private void OnSwipe(TouchGesture gesture) {
        // Swipe left and any other gesture type are ignored.
        switch (gesture.type) {
            case TouchGestureType.SwipeDown:
                Roll.PressDownUp();
                break;
            case TouchGestureType.SwipeUp:
                Throw.PressDownUp();
                break;
            case TouchGestureType.SwipeRight:
                Chop.PressDownUp();
                break;
        }
    }
}
