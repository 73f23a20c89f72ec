/*
 * Turns pointer events on a UI element into a stream of touch gestures for UniRx subscribers. A
 * press emits TouchBegin. While dragging, the first movement past a distance threshold that lies
 * mostly along one axis emits a swipe in that direction. A release emits Tap if the pointer ended
 * near its start, or TouchEnd otherwise. A press that already produced a swipe emits nothing more,
 * and the stream completes when the component is destroyed.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LorveRo.Meta {

    [RequireComponent(typeof(RectTransform))]
    public class TouchGestureTrigger : ObservableTriggerBase, IPointerUpHandler, IPointerDownHandler, IDragHandler {

        Subject<TouchGesture> gestures;
        /// <summary>
        /// Holds the pointer ids that are pressed but not yet resolved into a swipe or a release.
        /// </summary>
        HashSet<int> watchedPresses;
        float sqrMinSwipeDist;
        float swipeRatio;

        void Awake() {
            watchedPresses = new HashSet<int>();
            var screenWidth = Screen.currentResolution.width;
            var screenHeight = Screen.currentResolution.height;
            // The threshold is one twenty-fourth of the shorter screen side, stored squared to
            // compare with sqrMagnitude: 1080x1920 gives 45 px, stored as 2025.
            sqrMinSwipeDist = Mathf.Min(screenWidth, screenHeight) / 24f;
            sqrMinSwipeDist *= sqrMinSwipeDist;
            // A swipe's dominant axis must be more than three times the other.
            swipeRatio = 3;
        }

        public IObservable<TouchGesture> OnTouchGestureAsObservable() {
            // The subject is created on first request. The pointer handlers publish straight to
            // it, so a subscriber must request it before any pointer event arrives.
            if (gestures == null) {
                gestures = new Subject<TouchGesture>();
            }
            return gestures.AsObservable();
        }

        protected override void RaiseOnCompletedOnDestroy() {
            if (gestures != null) {
                gestures.OnCompleted();
            }
        }

        public void OnPointerDown(PointerEventData e) {
            watchedPresses.Add(e.pointerId);
            var gesture = new TouchGesture {
                started = e.pressPosition,
                ended = e.pressPosition,
                time = DateTime.Now,
                type = TouchGestureType.TouchBegin,
            };
            gestures.OnNext(gesture);
        }

        public void OnDrag(PointerEventData e) {
            if (!watchedPresses.Contains(e.pointerId)) {
                return;
            }
            var delta = e.position - e.pressPosition;
            if (delta.sqrMagnitude < sqrMinSwipeDist) {
                return;
            }
            TouchGestureType type;
            // Example: delta (90, 20) gives ratio 4.5, a right swipe. Delta (30, 40) gives 0.75
            // and 1.33, which is neither, so the press stays watched and a later drag can still
            // qualify. A zero y gives an infinite ratio, which counts as horizontal.
            var ratio = Mathf.Abs(delta.x / delta.y);
            if (ratio > swipeRatio) {
                type = delta.x > 0 ? TouchGestureType.SwipeRight : TouchGestureType.SwipeLeft;
            } else if (1 / ratio > swipeRatio) {
                type = delta.y > 0 ? TouchGestureType.SwipeUp : TouchGestureType.SwipeDown;
            } else {
                return;
            }
            var gesture = new TouchGesture {
                started = e.pressPosition,
                ended = e.position,
                time = DateTime.Now,
                type = type
            };
            gestures.OnNext(gesture);
            // Dropping the id means one press yields at most one swipe and no Tap or TouchEnd on
            // release.
            watchedPresses.Remove(e.pointerId);
        }

        public void OnPointerUp(PointerEventData e) {
            if (!watchedPresses.Contains(e.pointerId)) {
                return;
            }
            var delta = e.position - e.pressPosition;
            // A release that moved past the threshold without making a clean swipe reports
            // TouchEnd.
            var type = delta.sqrMagnitude < sqrMinSwipeDist ? TouchGestureType.Tap : TouchGestureType.TouchEnd;
            var gesture = new TouchGesture {
                started = e.pressPosition,
                ended = e.position,
                time = DateTime.Now,
                type = type
            };
            gestures.OnNext(gesture);
            watchedPresses.Remove(e.pointerId);
        }
    }
}
