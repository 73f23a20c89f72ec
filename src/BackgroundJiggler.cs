/*
 * Declares an empty MonoBehaviour that adds no behaviour to its GameObject.
 */
using UnityEngine;

public class BackgroundJiggler : MonoBehaviour {}
