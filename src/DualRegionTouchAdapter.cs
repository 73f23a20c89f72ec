/*
 * Base class that sorts raw touches into taps and swipes for subclasses. Subclasses supply the
 * screen regions, the swipe distance and ratio thresholds and the callbacks, and they call
 * HandleTouch, which tracks each finger by id from Began to Ended or Canceled. A touch starting in
 * the swipe region becomes a swipe candidate, and one starting in the tap region fires OnTapStart.
 * On release, a tracked touch that was not a swipe candidate fires OnTapEnd.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DualRegionTouchAdapter : MonoBehaviour {
    protected abstract float SwipeDist { get; set; }
    protected abstract float SwipeRatio { get; set; }
    protected abstract Rect TapRegion { get; set; }
    protected abstract Rect SwipeRegion { get; set; }
    protected abstract void OnTapStart();
    protected abstract void OnTapEnd();
    protected abstract void OnSwipe(SwipeDirection direction);

    /// <summary>
    /// Keyed by fingerId. An entry lives from Began until the touch ends, is cancelled or is
    /// recognised as a swipe.
    /// </summary>
    readonly Dictionary<int, TouchInfo> knownTouches = new Dictionary<int, TouchInfo>();

    protected void HandleTouch() {
        if (Input.touchCount == 0) {
            return;
        }

        foreach (var touch in Input.touches) {
            var id = touch.fingerId;
            var pos = touch.position;

            switch (touch.phase) {
                case TouchPhase.Began:
                    var info = new TouchInfo {
                        isSwipe = SwipeRegion.Contains(pos),
                        started = pos
                    };
                    // Dictionary.Add throws if the same finger id is already tracked.
                    knownTouches.Add(id, info);

                    // The two regions are tested independently, so a start inside both fires
                    // OnTapStart and still counts as a swipe candidate.
                    if (TapRegion.Contains(pos)) {
                        OnTapStart();
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    TouchInfo endedInfo;
                    if (!knownTouches.TryGetValue(id, out endedInfo)) {
                        break;
                    }
                    knownTouches.Remove(id);
                    // This fires for any tracked touch that is not a swipe candidate, even one
                    // that began outside the tap region.
                    if (!endedInfo.isSwipe) {
                        OnTapEnd();
                    }
                    break;
                case TouchPhase.Moved:
                    TouchInfo movedInfo;
                    if (!knownTouches.TryGetValue(id, out movedInfo) || !movedInfo.isSwipe) {
                        break;
                    }

                    // Travel is measured from the touch's start point, not from the previous
                    // frame.
                    var distance = pos - movedInfo.started;

                    SwipeDirection? direction = null;

                    // test how far the touch has travelled and whether it's travelled enough
                    // in the right direction to count as a swipe
                    if (distance.magnitude > SwipeDist) {
                        // if it's travelled enough test out the slope
                        var slope = Mathf.Abs(distance.x / distance.y);
                        // The slope is |dx/dy|. With SwipeRatio 2, a move of (100, 30) gives 3.33
                        // and reads as East, (30, -100) gives 0.3 with inverse 3.33 and reads as
                        // South, and (100, 80) gives 1.25, which passes neither, so there is no
                        // swipe yet. A dy of 0 gives an infinite slope, which reads as horizontal.
                        if (slope > SwipeRatio) {
                            // if x-ratio passed it's a horizontal swipe
                            direction = distance.x > 0 ? SwipeDirection.East : SwipeDirection.West;
                        } else if (1 / slope > SwipeRatio) {
                            // if y-ratio passed it's a veritcal swipe
                            direction = distance.y > 0 ? SwipeDirection.North : SwipeDirection.South;
                        }
                    }

                    if (direction.HasValue) {
                        // Dropping the entry makes each touch swipe at most once, and its later
                        // end then fires no OnTapEnd.
                        knownTouches.Remove(id);
                        OnSwipe(direction.Value);
                    }
                    break;
            }
        }
    }
}
