/*
 * Sets each instance's SpriteRenderer sorting order from a shared static counter, so sprites
 * awakened later draw above earlier ones in the same layer. The counter wraps to 0 when it reaches
 * Int32.MaxValue.
 */
using System;
using UnityEngine;

public class ZOrderCounter : MonoBehaviour
{
    private static readonly object Synclock = new object();
    private static int _zOrder = 0;

    void Awake()
    {
        int zOrder;
        lock (Synclock)
        {
            zOrder = _zOrder++;
            if (_zOrder == Int32.MaxValue)
            {
                _zOrder = 0;
            }
        }

        GetComponent<SpriteRenderer>().sortingOrder = zOrder;
    }
}
