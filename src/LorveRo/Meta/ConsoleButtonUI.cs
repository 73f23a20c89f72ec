/*
 * Opens the console dialog when the player performs a fixed gesture sequence on this object: tap,
 * swipe right, tap, tap, swipe down, swipe down, within a 30-second limit. Touch-begin events are
 * dropped and the remaining gestures go through SlidingWindow(6). Each window is collected into a
 * list and checked by Matches, and a match opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Meta;
using UnityEngine;
using UniRx;

namespace LorveRo.Meta {
    using Utils;
    using Utils.UniRxOperators;

    public class ConsoleButtonUI : MonoBehaviour {
        TimeSpan timeLimit;

        private void Awake() {
            timeLimit = TimeSpan.FromSeconds(30);
        }

        private void Start() {
            // The gesture source is added at runtime, so this object needs no trigger set up in
            // the editor.
            var trigger = gameObject.AddComponent<TouchGestureTrigger>();
            trigger.OnTouchGestureAsObservable()
                   .Where(t => t.type != TouchGestureType.TouchBegin) 
                   .SlidingWindow(6)
                   .Subscribe(window => {
                        window.ToList()
                              .Where(Matches)
                              .Subscribe(_ => {
                                AppCon.Instance.consoleDialog.Open();
                              });
                   })
                   .AddTo(this);
        }

        /// <summary>
        /// The Count check rejects shorter lists; the time test passes the last and first gesture
        /// times with the 30-second limit to DateTimeUtils.IsWithin.
        /// </summary>
        bool Matches(IList<TouchGesture> seq) {
            return seq.Count == 6 && 
                seq[0].type == TouchGestureType.Tap &&
                seq[1].type == TouchGestureType.SwipeRight &&
                seq[2].type == TouchGestureType.Tap &&
                seq[3].type == TouchGestureType.Tap &&
                seq[4].type == TouchGestureType.SwipeDown &&
                seq[5].type == TouchGestureType.SwipeDown &&
                DateTimeUtils.IsWithin(seq[5].time, timeLimit, seq[0].time);

        }
    }
}
