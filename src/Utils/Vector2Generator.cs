/*
 * Contract for a source that returns a Unity Vector2 from each Next call.
 */
using UnityEngine;

namespace Utils {
    public interface Vector2Generator {
        Vector2 Next();
    }
}
