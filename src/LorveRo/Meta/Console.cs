/*
 * Keeps an in-memory log: Log writes each message to the Unity log and pushes a timestamped Entry
 * into a replayed stream that Feed exposes read-only.
 */
using UniRx;
using System;
using UnityEngine;

namespace LorveRo.Meta {

    public class Console : MonoBehaviour {
        const int MaxEntries = 2048;

        public IObservable<Entry> Feed { get; private set; }

        private ReplaySubject<Entry> _feed;

        void Awake() {
            // New subscribers get up to the last 2048 entries first; Awake must run before Log or
            // Feed is used, since both are unset until then.
            _feed = new ReplaySubject<Entry>(MaxEntries);
            Feed = _feed.AsObservable();
        }

        public void Log(string topic, string message) {
            Debug.Log($"[{topic}] {message}");
            _feed.OnNext(new Entry(topic, message));
        }
    }

    public struct Entry {
        public readonly DateTime created;
        public readonly string topic;
        public readonly string message;

        public Entry(string topic, string message) {
            // The entry records local time at construction, not when it is read.
            this.created = DateTime.Now;
            this.topic = topic;
            this.message = message;
        }
    }
}
