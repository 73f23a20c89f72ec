/*
 * Declares an empty MonoBehaviour in Meta that adds no behaviour to its GameObject.
 */
using UnityEngine;

namespace Meta {
    public class DebugInputs : MonoBehaviour {}
}
