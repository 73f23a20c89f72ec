/*
 * Turns press and release requests, from keys or from callers such as touch handlers, into
 * per-frame Down, Held and Up flags. Requests only set pending flags under a lock. Update polls
 * the keys and then calls Latch, which copies the pending flags into the public properties and
 * clears them, so Down and Up last for one latch. Disabling blocks new requests and, if the
 * control was down or held, first queues a release.
 */
using UnityEngine;

public class ControlLatch {
    public bool Enabled { get; private set; }
    public bool Down { get; private set; }
    public bool Held { get; private set; }
    public bool Up { get; private set; }

    private readonly KeyCode[] Keys;

    private readonly object syncLock = new object();
    private bool downRequested;
    private bool upRequested;
    /// <summary>
    /// Records whether the most recent request was a release, and Held is derived from it.
    /// </summary>
    private bool lastUp;

    public ControlLatch(KeyCode[] keys = null) {
        Keys = keys ?? new KeyCode[0];
        Enabled = true;
        Down = false;
        Held = false;
        Up = false;
        downRequested = false;
        upRequested = false;
        lastUp = true;
    }

    public void PressDown() {
        lock (syncLock) {
            if (!Enabled) {
                return;
            }
            downRequested = true;
            lastUp = false;
        }
    }

    public void PressUp() {
        lock (syncLock) {
            if (!Enabled) {
                return;
            }
            upRequested = true;
            lastUp = true;
        }
    }

    public void PressDownUp() {
        lock (syncLock) {
            if (!Enabled) {
                return;
            }
            downRequested = true;
            upRequested = true;
            // A press and release in one call, as from a swipe, makes Down and Up both true on the
            // next latch while Held stays false.
            lastUp = true;
        }
    }

    public void Update() {
        lock (syncLock) {
            CheckKeys();
            Latch();
        }
    }

    private void CheckKeys() {
        foreach (var key in Keys) {
            if (Input.GetKeyDown(key)) {
                PressDown();
            }
            if (Input.GetKeyUp(key)) {
                PressUp();
            }
        }
    }

    public void Latch() {
        lock (syncLock) {
            // Held turns true on the latch after the one where Down fired. For example, a press
            // latches Down=true, Held=false; the next latch with no new request gives Down=false,
            // Held=true until a release.
            Held = !lastUp && !downRequested;
            Up = upRequested;
            Down = downRequested;

            downRequested = false;
            upRequested = false;
        }
    }

    public void SetEnabled(bool enabled) {
        lock (syncLock) {
            // XOR is false when the value is unchanged, so repeated calls with the same value do
            // nothing.
            if (!(enabled ^ Enabled)) {
                return;
            }

            if (!enabled) {
                if (Down || Held) {
                    // PressUp must run while still enabled because it ignores requests once
                    // disabled. The queued release makes Up fire on the next latch.
                    PressUp();
                }
            }

            Enabled = enabled;
        }
    }

    /// <summary>
    /// Returns every flag to its constructed idle state and drops pending requests, but leaves
    /// Enabled as it is.
    /// </summary>
    public void Clear() {
        Up = false;
        Down = false;
        Held = false;
        upRequested = false;
        downRequested = false;
        lastUp = true;
    }

    public override string ToString() {
        return (Down ? "D" : "-") + (Held ? "H" : "-") + (Up ? "U" : "-");
    }
}
