/*
 * Contract for a source that returns a Unity AudioClip from each Next call.
 */
using UnityEngine;

namespace Utils {
    public interface IAudioRandomizer {
        AudioClip Next();
    }
}
